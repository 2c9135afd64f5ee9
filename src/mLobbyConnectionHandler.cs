/*
 * Lobby side of the network connection. It wraps ready, countdown-start and record data in
 * runnable messages for sending, and tells the level detail screen when the other player
 * disconnects.
 */
using UnityEngine;

public class mLobbyConnectionHandler : mNetworkConnectionHandler {
    public static mLobbyConnectionHandler instance;

    /// <summary>
    /// The static instance is set on construction, so it refers to the latest handler built.
    /// </summary>
    public mLobbyConnectionHandler() {
        instance = this;
    }

    public override void handleMessage(byte[] data, byte eventCode, bool reliable) {
        base.handleMessage(data, eventCode, reliable);
    }

    public override void onDisconnect(string reason) {
        base.onDisconnect(reason);
        mCoopLevelDetailController.instance.otherPlayerDisconnected();
    }

    public void sendReadyMessage(bool host, bool ready) {
        sendRunnableMessage(new mPlayerReadyRunnableMessage(host, ready));
    }
    public void sendStartingMessage() {
        sendRunnableMessage(new mStartCountdownRunnableMessage());
    }
    public void sendRecordData(int starsAchieved, int clonesUsed) {
        // Unlike the ready and start messages, the record is sent with false as the second
        // argument instead of the default.
        sendRunnableMessage(new mCoopLevelHighscoreRunnableMessage(starsAchieved, clonesUsed), false);
    }
}
