/*
 * Discovery rule for a hero item that is revealed by finishing one singleplayer level with enough
 * stars. It checks saved star progress for that level. While tracking, it listens for singleplayer
 * completions and works out the stars from the clone count.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DiscoverStrategy", menuName = "Hero/Items/Discovery/Single level completed")]
public class SingleplayerLevelCompletedHeroItemDiscoveryStrategy : HeroItemDiscoverStrategy {

    [SerializeField]
    private int levelId;
    [SerializeField]
    private int requiredStars;

    public override string getDiscoveryMessage() {
        string levelName = LevelsSettings.getSettings().getLevel(levelId).levelName;
        // With requiredStars of 0 or 1, any completion is enough, so no star count is shown.
        if (requiredStars < 2) {
            return "Locked!\nComplete \"" + levelName + "\"";
        }
        return "Locked!\nComplete \"" + levelName + "\" with " + requiredStars + " stars";
    }

    public override bool isDiscovered() {
        return LevelsProgressManager.getStarsAchieved(levelId) >= requiredStars;
    }

    protected override void startTrackingDiscovery() {
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted += levelCompleted;
    }

    private void levelCompleted(int lvl, List<int> clones, float time) {
        if (levelId != lvl) {
            return;
        }
        // Fewer clones means more stars: with thresholds of 2 for three stars and 4 for two, 3
        // clones gives 2 stars and 5 clones gives 1.
        int stars = 1;
        if (clones.Count <= LevelsSettings.getSettings().getLevel(lvl).threeStarsCloneCount) {
            stars = 3;
        } else if (clones.Count <= LevelsSettings.getSettings().getLevel(lvl).twoStarsCloneCount) {
            stars = 2;
        }
        if (stars >= requiredStars) {
            discovered();
        }
    }

    protected override void stopTrackingDiscovery() {
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted -= levelCompleted;
    }

}
