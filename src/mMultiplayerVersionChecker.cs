/*
 * Connects to the room service and yields, as its last value, the multiplayer version the service
 * announces (0 when it cannot be reached).
 */
using System.Collections;

public class mMultiplayerVersionChecker {

    public static IEnumerator checkOnlineVersion() {
        bool answered = false;
        ConnectionController.getInstance().connect(() => answered = true);
        while (!answered) {
            yield return null;
        }
        if (ConnectionController.getInstance().isConnected()) {
            yield return ConnectionController.getInstance().getOnlineVersion();
        } else {
            yield return 0;
        }
    }
}
