/*
 * Keeps per-level progress in persisted integers keyed by a fixed prefix plus the level id: stars
 * earned, the best clone count with its time, and one flag that unlocks every level.
 * trackLevelCompleted is the only writer of stars and records. It turns a finished run into stars,
 * pays coins only for stars not earned before, updates the record and announces levels whose star
 * requirement was just reached. The public getters read these values back, with totals summed over
 * the configured level list.
 */
using System;
using UnityEngine;

public class LevelsProgressManager
{
    private const string STARS_ACHIEVED = "AKSTR";
    private const string CLONE_RECORD = "AKSTRE";
    private const string TIME_RECORD = "ASTR";
    private const string UNLOCKED_ALL = "AKALL";

    private static void setLevelStarsAchieved(int levelId, int stars)
    {
        PersistedValue.getPersistedInt(STARS_ACHIEVED + levelId, 0).setValue(stars);
        // Each star update also reports the overall star count as a statistic through
        // mPlayfabManager.
        mPlayfabManager.Instance.setStatistic("Stars achieved", mUserProgressManager.Instance.getStarsAchievedCount());
    }

    public static int getStarsAchieved(int levelId)
    {
        return PersistedValue.getPersistedInt(STARS_ACHIEVED + levelId, 0).getValue();
    }

    private static void setLevelClonesRecord(int levelId, int clones)
    {
        PersistedValue.getPersistedInt(CLONE_RECORD + levelId, 0).setValue(clones);
    }

    public static int getTimeRecord(int levelId)
    {
        return PersistedValue.getPersistedInt(TIME_RECORD + levelId, 0).getValue();
    }

    private static void setLevelTimeRecord(int levelId, int time)
    {
        PersistedValue.getPersistedInt(TIME_RECORD + levelId, 0).setValue(time);
    }

    public static int getClonesRecord(int levelId)
    {
        return PersistedValue.getPersistedInt(CLONE_RECORD + levelId, 0).getValue();
    }

    public static int getUncollectedCoins(int levelId)
    {
        LevelSettings level = LevelsSettings.getSettings().getLevel(levelId);
        int coins = 0;
        int earnedStars = getStarsAchieved(levelId);
        // Rewards for each star not yet earned are summed; for example, 1 earned star leaves the
        // two-star and three-star rewards.
        if (earnedStars < 3) coins += level.threeStarsReward;
        if (earnedStars < 2) coins += level.twoStarsReward;
        if (earnedStars < 1) coins += level.oneStarReward;
        return coins;
    }

    /// <summary>
    /// Tracks the level completed. + returns coins earned
    /// </summary>
    /// <returns>The level completed.</returns>
    /// <param name="clonesUsed">Clones used.</param>
    /// <param name="time">Time.</param>
    public static int trackLevelCompleted(int lvlId, int clonesUsed, float time)
    {
        LevelSettings level = LevelsSettings.getSettings().getLevel(lvlId);
        int coins = 0;

        int earnedStarsBefore = getStarsAchieved(lvlId);

        int earnedStarsNow = 0;

        if (level.singleStarLevel)
        {
            earnedStarsNow = 1;
        }
        else
        {
            // Thresholds are tried from three stars down. A run above oneStarCloneCount earns 0
            // stars but can still set the clone record below.
            if (clonesUsed <= level.threeStarsCloneCount) earnedStarsNow = 3;
            else if (clonesUsed <= level.twoStarsCloneCount) earnedStarsNow = 2;
            else if (clonesUsed <= level.oneStarCloneCount) earnedStarsNow = 1;
        }

        if (earnedStarsNow > earnedStarsBefore)
        {
            setLevelStarsAchieved(lvlId, earnedStarsNow);
            // Only newly reached tiers pay; going from 1 to 3 stars adds the three-star and
            // two-star rewards but not the one-star reward again.
            if (earnedStarsNow > 2 && earnedStarsBefore < 3) coins += level.threeStarsReward;
            if (earnedStarsNow > 1 && earnedStarsBefore < 2) coins += level.twoStarsReward;
            if (earnedStarsNow > 0 && earnedStarsBefore < 1) coins += level.oneStarReward;
        }

        int cloneRecordBefore = getClonesRecord(lvlId);
        int recordTime = getTimeRecord(lvlId);
        // A saved count of 0 means no record. Otherwise fewer clones win, and on a tie a shorter
        // time truncated to whole seconds wins; for example, 4 clones in 42.7 s beats 4 clones in
        // 50 s.
        if (cloneRecordBefore == 0 || cloneRecordBefore > clonesUsed || (cloneRecordBefore == clonesUsed && recordTime>(int)time))
        {
            setLevelClonesRecord(lvlId, clonesUsed);
            setLevelTimeRecord(lvlId, (int)time);
        }

        // A zero or negative difference, as after a run no better than before, makes
        // trackLevelUnlocks return at once.
        trackLevelUnlocks(earnedStarsNow - earnedStarsBefore);

        return coins;
    }

    private static void trackLevelUnlocks(int newStarsAchieved)
    {
        if (newStarsAchieved <= 0) return;
        int starsAchieved = getAllStarsAchieved();
        foreach(Level level in LevelsSettings.getSettings().getLevels())
        {
            if (starsAchieved < level.starsRequired) continue;
            // A level is announced when the new total reaches its requirement but the old total
            // did not. For example, 10 stars now with 2 new ones announces a level needing 9 or
            // 10, but not one needing 8.
            if (starsAchieved - newStarsAchieved < level.starsRequired)
            {
                mUserProgressManager.Instance.addCurrentLevelProgress(new UserProgress(Resources.Load<Sprite>("Sprites/Ingame/Environment/enemyMachine"), level.level.levelDescription + ": '" + level.level.levelName + "' unlocked!"));
            }
        }
    }

    public static float getLevelsPercentageProgress()
    {
        int levelCount = 0;
        int completeLevels = 0;
        foreach (Level level in LevelsSettings.getSettings().getLevels())
        {
            // Single-star levels count 1 possible star and others count 3; for example, one of
            // each with 1 and 2 stars gives 3 / 4 = 0.75.
            levelCount += level.level.singleStarLevel ? 1 : 3;
            completeLevels += getStarsAchieved(level.level.buildIndex);
        }
        return (float)completeLevels / (float)levelCount;
    }

    public static int getAllStarsAchieved(){
        int starsAchieved = 0;

        foreach (Level level in LevelsSettings.getSettings().getLevels())
        {
            int starsEarnedAtLevel = getStarsAchieved(level.level.buildIndex);
            // Stored counts are capped at 3, or at 1 for single-star levels, before summing.
            if (starsEarnedAtLevel > 3)
            {
                starsEarnedAtLevel = 3;
            }
            else if (level.level.singleStarLevel && starsEarnedAtLevel > 1)
            {
                starsEarnedAtLevel = 1;
            }
            starsAchieved += starsEarnedAtLevel;
        }
        return starsAchieved;
    }

    public static bool unlockedAll()
    {
        return PersistedValue.getPersistedInt(UNLOCKED_ALL, 0).getBool();
    }

    public static void unlockAll()
    {
        PersistedValue.getPersistedInt(UNLOCKED_ALL, 0).setBool(true);
    }

}
