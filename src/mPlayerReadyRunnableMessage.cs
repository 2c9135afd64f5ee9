/*
 * Carries which side changed (host or not) and its ready state, as built by sendReadyMessage;
 * running it updates the level detail screen.
 */
using System;

[Serializable]
public class mPlayerReadyRunnableMessage : mNetworkRunnableMessage {
    bool host, ready;
    public mPlayerReadyRunnableMessage(bool host, bool ready) {
        this.host = host;
        this.ready = ready;
    }
    public override void runMessage() {
        mCoopLevelDetailController.instance.readyChanged(host, ready);
    }
}
