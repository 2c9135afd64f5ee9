/*
 * Carries an mPlayer and, when run, passes it to ConnectionController as the co-player.
 */
using System;

[Serializable]
public class mSetCoplayerRunnableMessage : mNetworkRunnableMessage {
    mPlayer coplayer;
    public mSetCoplayerRunnableMessage(mPlayer coplayer) {
        this.coplayer = coplayer;
    }

    public override void runMessage() {
        ConnectionController.getInstance().setCoplayer(coplayer);
    }
}
