/*
 * Base of the lobby and game connection handlers: receives the room's messages from
 * ConnectionController, runs the runnable messages (event code 1) and sends them.
 */
using UnityEngine;

public abstract class mNetworkConnectionHandler {

    public const byte RUNNABLE_MESSAGE_CODE = 1;

    public virtual void handleMessage(byte[] data, byte eventCode, bool reliable) {
        switch (eventCode) {
        case RUNNABLE_MESSAGE_CODE:
            mNetworkRunnableMessage.constructMessage(data).runMessage();
            break;
        }
    }

    public virtual void onDisconnect(string reason) {
        Debug.Log("Other player disconnected - " + reason);
    }

    /// <summary>
    /// Sends the message to both players (toAll, the default; it runs on this side too) or to the other player only.
    /// </summary>
    public void sendRunnableMessage(mNetworkRunnableMessage message, bool toAll = true) {
        byte[] data = mNetworkRunnableMessage.deconstructMessage(message);
        if (toAll) {
            ConnectionController.getInstance().SendMessageToAll(true, RUNNABLE_MESSAGE_CODE, data);
        } else {
            ConnectionController.getInstance().SendMessageToOtherPlayer(true, RUNNABLE_MESSAGE_CODE, data);
        }
    }
}
