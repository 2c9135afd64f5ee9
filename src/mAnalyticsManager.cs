/*
 * Turns game events into GameAnalytics calls. initialise subscribes each handler to an event on
 * GlobalCallbacksManager, so nothing is reported before it runs. Level handlers look up settings
 * by id and remove every "The " from the level name to build event ids; for example, "The Bridge"
 * becomes "Bridge". Level results become progression events, clone use becomes design events, coin
 * spending and gains become resource events, and real-money purchases become Google Play business
 * events. Quest and hero events become design events.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;

/*
*Class responsible for Analytics 
*/
public class mAnalyticsManager : Singleton<mAnalyticsManager>
{
    /// <summary>
    /// Each call adds another subscription with +=, so calling this twice would report every event
    /// twice.
    /// </summary>
    public void initialise()
    {
        Singleton<GlobalCallbacksManager>.Instance.onInviteCoopStarted += coopPlayerInvited;
        Singleton<GlobalCallbacksManager>.Instance.onRandomCoopSearchStarted += coopRandomSearchStarted;
        Singleton<GlobalCallbacksManager>.Instance.onCoopInvitationAccepted += coopInvitationAccepted;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameStarted += coopMissionStarted;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameCompleted += coopMissionCompleted;
        Singleton<GlobalCallbacksManager>.Instance.onCoopGameFailed += coopMissionFailed;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameStarted += singleMissionStarted;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameCompleted += singleMissionCompleted;
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerGameFailed += singleMissionFailed;
        Singleton<GlobalCallbacksManager>.Instance.onUnitPurchased += unitPurchased;
        Singleton<GlobalCallbacksManager>.Instance.onCoinsPurchased += coinsPurchased;
        Singleton<GlobalCallbacksManager>.Instance.onSoundtrackPurchased += soundtrackPurchased;
        Singleton<GlobalCallbacksManager>.Instance.onHeroItemPurchased += heroItemPurchased;
        Singleton<GlobalCallbacksManager>.Instance.onHeroSpawned += heroSpawned;
        Singleton<GlobalCallbacksManager>.Instance.onQuestCompleted += questCompleted;
        Singleton<GlobalCallbacksManager>.Instance.onQuestSkipped += questSkipped;
    }

    public void coopMissionStarted(int lvlId, bool randomCoplayer)
    {
        mCoopLevelSettings level = mCoopLevelsSettings.getSettings().getLevel(lvlId);
        // The co-player kind becomes the third progression level, and the stars already earned on
        // the level become the score.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "coopLevel", level.levelName.Replace("The ", string.Empty), randomCoplayer ? "randomCoplayer" :"friendCoplayer",  mCoopLevelsProgressManager.getStarsAchieved(level.buildIndex));
    }

    public void coopMissionCompleted(int lvlId, List<int> unitsUsed, float gameTime)
    {
        mCoopLevelSettings level = mCoopLevelsSettings.getSettings().getLevel(lvlId);
        int starsAchieved = 0;
        // The thresholds are checked from strictest to loosest. With three, two and one star
        // limits of 3, 5 and 8, using 4 units gives 2 stars and using 9 gives 0.
        if (unitsUsed.Count <= level.threeStarsCloneCount) starsAchieved = 3;
        else if (unitsUsed.Count <= level.twoStarsCloneCount) starsAchieved = 2;
        else if (unitsUsed.Count <= level.oneStarCloneCount) starsAchieved = 1;
        // The progression event puts "starsAchieved" as the third level with the star count as its
        // score, while the design event carries the play time as its value.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "coopLevel", level.levelName.Replace("The ", string.Empty), "starsAchieved", starsAchieved);
        GameAnalytics.NewDesignEvent("coopLevel:completed:" + level.levelName.Replace("The ", string.Empty) + ":gameTime", gameTime);
        // One design event is sent per list entry, so a clone id that appears twice is counted
        // twice.
        foreach (int cloneId in unitsUsed)
        {
            coopMissionCloneUsed(level, cloneId);
        }
    }

    public void coopMissionFailed(int lvlId, List<int> unitsUsed, float gameTime)
    {
        mCoopLevelSettings level = mCoopLevelsSettings.getSettings().getLevel(lvlId);
        // A failure carries a score of 0 and, unlike the start event, no co-player level.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "coopLevel", level.levelName.Replace("The ", string.Empty), 0);
        foreach (int cloneId in unitsUsed)
        {
            coopMissionCloneUsed(level, cloneId);
        }
    }

    private void coopMissionCloneUsed(mCoopLevelSettings level, int cloneId)
    {
        // Builds ids such as "coopLevel:Bridge:cloneUsed:4".
        GameAnalytics.NewDesignEvent("coopLevel:" + level.levelName.Replace("The ", string.Empty) + ":cloneUsed:" + cloneId);
    }

    private void coopPlayerInvited(mCoopLevelSettings level)
    {
        // The three matchmaking ids differ only in the last segment (invite, inviteAccepted,
        // random). This handler and the random one receive settings directly, while the accepted
        // handler looks them up by id.
        GameAnalytics.NewDesignEvent("CoopMatchMaking:Started:" + level.levelName.Replace("The ", string.Empty) + ":invite");
    }

    private void coopInvitationAccepted(int levelId)
    {
        mCoopLevelSettings level = mCoopLevelsSettings.getSettings().getLevel(levelId);
        GameAnalytics.NewDesignEvent("CoopMatchMaking:Started:" + level.levelName.Replace("The ", string.Empty) + ":inviteAccepted");
    }

    private void coopRandomSearchStarted(mCoopLevelSettings level)
    {
        GameAnalytics.NewDesignEvent("CoopMatchMaking:Started:" + level.levelName.Replace("The ", string.Empty) + ":random");
    }

    public void singleMissionStarted(int levelId)
    {
        LevelSettings level = LevelsSettings.getSettings().getLevel(levelId);
        // Mirrors the co-op start event, using the single-player settings and progress tables.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "singleLevel", level.levelName.Replace("The ", string.Empty), LevelsProgressManager.getStarsAchieved(level.buildIndex));
    }

    public void singleMissionCompleted(int levelId, List<int> unitsUsed, float gameTime)
    {
        LevelSettings level = LevelsSettings.getSettings().getLevel(levelId);
        int starsAchieved = 0;
        // The same star thresholds as in the co-op completion handler apply here, read from the
        // single-player settings.
        if (unitsUsed.Count <= level.threeStarsCloneCount) starsAchieved = 3;
        else if (unitsUsed.Count <= level.twoStarsCloneCount) starsAchieved = 2;
        else if (unitsUsed.Count <= level.oneStarCloneCount) starsAchieved = 1;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "singleLevel", level.levelName.Replace("The ", string.Empty), "starsAchieved", starsAchieved);
        GameAnalytics.NewDesignEvent("singleLevel:completed:" + level.levelName.Replace("The ", string.Empty) + ":gameTime", gameTime);
        foreach (int cloneId in unitsUsed)
        {
            singleMissionCloneUsed(level, cloneId);
        }
    }

    public void singleMissionFailed(int levelId, List<int> unitsUsed, float gameTime)
    {
        LevelSettings level = LevelsSettings.getSettings().getLevel(levelId);
        // Only a progression event with score 0 is sent; the unit list and game time are not
        // reported here.
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "singleLevel", level.levelName.Replace("The ", string.Empty), 0);
    }

    private void singleMissionCloneUsed(LevelSettings level, int cloneId)
    {
        GameAnalytics.NewDesignEvent("singleLevel:" + level.levelName.Replace("The ", string.Empty) + ":cloneUsed:" + cloneId);
    }

    public void heroItemPurchased(int itemId, string type, int price)
    {
        // Spending coins is a sink. Prefixing with string.Empty turns the numeric id into the item
        // id, and the item type is built as type plus "HeroItem".
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "coins", price, type + "HeroItem", string.Empty + itemId);
    }

    public void heroSpawned(Hero hero)
    {
        // Enum values concatenate as their names, giving one event per equipment slot with that
        // slot's item id.
        GameAnalytics.NewDesignEvent("hero:spawnItem:" + ItemType.HEAD + ":" + hero.Head.getItemId());
        GameAnalytics.NewDesignEvent("hero:spawnItem:" + ItemType.BODY+ ":" + hero.Body.getItemId());
        GameAnalytics.NewDesignEvent("hero:spawnItem:" + ItemType.LEGS + ":" + hero.Legs.getItemId());
        GameAnalytics.NewDesignEvent("hero:spawnItem:" + ItemType.WEAPON + ":" + hero.Weapon.getItemId());
    }

    public void unitPurchased(int unitId, int price)
    {
        // Each unit purchase is logged as a coin sink, with "unit" as the item type and the unit
        // id as the item id.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "coins", price, "unit", string.Empty + unitId);
    }
    
    public void coinsPurchased(int price, string currency, int amount)
    {
        // A pack of 500 coins gives a source event of 500 with the item id "coinPack500", plus a
        // business event with the real currency and price.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "coins", amount, "purchase", "coinPack" + amount);
        GameAnalytics.NewBusinessEventGooglePlay(currency, price, "coins", "coinPack" + amount, "shop");
    }

    public void soundtrackPurchased(int price, string currency, string type)
    {
        // Soundtracks are logged only as business events, with the type string as the item id.
        GameAnalytics.NewBusinessEventGooglePlay(currency, price, "soundtrack", type, "shop");
    }

    public void questCompleted(string questName)
    {
        // Ids take the form "quest:<name>:completed", and the matching skip event uses "skipped".
        GameAnalytics.NewDesignEvent("quest:" + questName + ":completed");
    }

    public void questSkipped(string questName)
    {
        GameAnalytics.NewDesignEvent("quest:" + questName + ":skipped");
    }
}
