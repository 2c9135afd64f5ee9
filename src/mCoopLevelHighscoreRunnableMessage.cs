/*
 * Carries a player's stars and clone count for the co-op level; running it shows them as the
 * co-player's record on the level detail screen.
 */
using System;

[Serializable]
public class mCoopLevelHighscoreRunnableMessage : mNetworkRunnableMessage {
    int stars, clonesUsed;
    public mCoopLevelHighscoreRunnableMessage(int stars, int clonesUsed) {
        this.stars = stars;
        this.clonesUsed = clonesUsed;
    }
    public override void runMessage() {
        mCoopLevelDetailController.instance.showCoplayerStars(stars);
        mCoopLevelDetailController.instance.showCoplayerCloneRecord(clonesUsed);
    }
}
