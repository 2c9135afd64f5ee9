/*
 * A message with no payload, sent by sendStartingMessage, that starts the countdown on the level
 * detail screen when run.
 */
using System;

[Serializable]
public class mStartCountdownRunnableMessage : mNetworkRunnableMessage {
    public mStartCountdownRunnableMessage() { }
    public override void runMessage() {
        mCoopLevelDetailController.instance.startCountdown();
    }
}
