/*
 * Keeps each co-op level's best star count and lowest clone count in persisted integers, keyed by
 * a constant prefix joined to the level id. It also derives values from them: coins still
 * available, the reward for a completion and overall progress.
 */
using UnityEngine;

public class mCoopLevelsProgressManager {
    /// <summary>
    /// These are key prefixes: the level id is appended, so level 7 reads the prefix followed by 7.
    /// </summary>
    const string STARS_ACHIEVED = "FOGSTACH";
    const string CLONE_RECORD = "FOGSTACHJSEMDEBIL";

    /// <summary>
    /// After saving, it also pushes a "Stars achieved" statistic, whose value comes from
    /// mUserProgressManager.
    /// </summary>
    public static void setLevelStarsAchieved( int levelId, int stars ) {
        PersistedValue.getPersistedInt( STARS_ACHIEVED + levelId, 0 ).setValue( stars );
        mPlayfabManager.Instance.setStatistic( "Stars achieved", mUserProgressManager.Instance.getStarsAchievedCount() );
    }
    public static int getStarsAchieved( int levelId ) {
        return PersistedValue.getPersistedInt( STARS_ACHIEVED + levelId, 0 ).getValue();
    }

    private static void setLevelClonesRecord( int levelId, int clones ) {
        PersistedValue.getPersistedInt( CLONE_RECORD + levelId, 0 ).setValue( clones );
    }
    public static int getClonesRecord( int levelId ) {
        return PersistedValue.getPersistedInt( CLONE_RECORD + levelId, 0 ).getValue();
    }

    /// <summary>
    /// Adds each tier's reward that is not yet earned. For example, with 1 star stored, the
    /// three-star and two-star rewards are summed.
    /// </summary>
    public static int getUncollectedCoins( int levelId ) {
        var lvl = mCoopLevelsSettings.getSettings().getLevel( levelId );
        int sum = 0;
        var currentStars = getStarsAchieved( levelId );
        if( currentStars < 3 ) {
            sum += lvl.threeStarsReward;
        }
        if( currentStars < 2 ) {
            sum += lvl.twoStarsReward;
        }
        if( currentStars < 1 ) {
            sum += lvl.oneStarReward;
        }
        return sum;
    }

    public static int trackLevelCompleted( int lvlId, int clonesUsed ) {
        var lvl = mCoopLevelsSettings.getSettings().getLevel( lvlId );
        int reward = 0;

        var alreadyAchieved = getStarsAchieved( lvlId );
        int earnedStars = 0;
        // Fewer clones is better: the thresholds are checked from the three-star tier down, and
        // more clones than oneStarCloneCount earns 0 stars.
        if( clonesUsed <= lvl.threeStarsCloneCount ) {
            earnedStars = 3;
        }
        else if( clonesUsed <= lvl.twoStarsCloneCount ) {
            earnedStars = 2;
        }
        else if( clonesUsed <= lvl.oneStarCloneCount ) {
            earnedStars = 1;
        }

        // Rewards are paid only for tiers newly reached. Going from 1 stored star to 3 earned pays
        // the three-star and two-star rewards, and doing worse than before pays nothing and
        // changes nothing.
        if( earnedStars > alreadyAchieved ) {
            setLevelStarsAchieved( lvlId, earnedStars );
            if( earnedStars > 2 && alreadyAchieved < 3 )
                reward += lvl.threeStarsReward;
            if( earnedStars > 1 && alreadyAchieved < 2 )
                reward += lvl.twoStarsReward;
            if( earnedStars > 0 && alreadyAchieved < 1 )
                reward += lvl.oneStarReward;
        }

        // A stored 0 means no record yet, so the first completion is always saved; after that,
        // only a smaller clone count replaces it.
        if( getClonesRecord( lvlId ) == 0 || getClonesRecord( lvlId ) > clonesUsed ) {
            setLevelClonesRecord( lvlId, clonesUsed );
        }

        return reward;
    }

    /// <summary>
    /// Each level counts for 3 stars. With 4 levels and 6 stars, the result is 6/12 = 0.5.
    /// </summary>
    public static float getCoopLevelsPercentageProgress() {
        int maxSum = 0;
        int currentSum = 0;
        var list = mCoopLevelsSettings.getSettings().getLevels();
        foreach( var lvl in list ) {
            maxSum += 3;
            currentSum += getStarsAchieved( lvl.level.buildIndex );
        }
        return ((float)currentSum) / maxSum;
    }

    public static int getAllStarsAchieved() {
        int count = 0;
        var list = mCoopLevelsSettings.getSettings().getLevels();
        foreach ( var lvl in list ) {
            count += getStarsAchieved( lvl.level.buildIndex );
        }
        return count;
    }
}
