/*
 * Unlocks a hero item once a chosen cooperation level is finished with enough stars. isDiscovered
 * reads the stars already stored for that level. While tracking is active, the strategy listens
 * for coop game completions and works out the stars for the finished run from its clone count.
 * When that star count meets the requirement, it reports the item as discovered.
 */
using System;
                        using System.Collections.Generic;
                        using UnityEngine;

[CreateAssetMenu(fileName = "DiscoverStrategy", menuName = "Hero/Items/Discovery/Coop level completed")]
public class CoopLevelCompletedHeroItemDiscoveryStrategy : HeroItemDiscoverStrategy
{
    [SerializeField]
    private int levelId;
    [SerializeField]
    private int requiredStars;

    public override string getDiscoveryMessage()
    {
        string label = mCoopLevelsSettings.getSettings().getLevel(levelId).levelName;
        // When fewer than two stars are required, any completion is enough, so the message does
        // not mention stars.
        if (requiredStars < 2)
        {
            return "Locked!\nComplete \"" + label + "\" (Cooperation mode)";
        }
        return "Locked!\nComplete \"" + label + "\" with " + requiredStars + " stars";
    }

    public override bool isDiscovered()
    {
        return mCoopLevelsProgressManager.getStarsAchieved(levelId) >= requiredStars;
    }

    protected override void startTrackingDiscovery()
    {
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted += levelCompleted;
    }

    private void levelCompleted (int lvl, List<int> clones, float time)
    {
        if (levelId != lvl)
        {
            return;
        }

        // Fewer clones earn more stars. For example, with a three-star count of 2 and a two-star
        // count of 4, a run with 2 clones gets 3 stars, 3 clones gets 2 stars, and 5 clones gets
        // the default 1.
        int stars = 1;

        // The three-star limit is checked first because it is the tighter bound; a run that meets
        // it would also meet the two-star limit.
        if (clones.Count <= mCoopLevelsSettings.getSettings().getLevel(lvl).threeStarsCloneCount)
        {
            stars = 3;
        }
        else if (clones.Count <= mCoopLevelsSettings.getSettings().getLevel(lvl).twoStarsCloneCount)
        {
            stars = 2;
        }

        if(stars >= requiredStars)
        {
            discovered();
        }
    }

    protected override void stopTrackingDiscovery()
    {
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted -= levelCompleted;
    }
}
