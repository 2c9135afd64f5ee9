using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 9: quests from the menu's quests panel, progressed by the game's play events.</summary>
public class QuestTests
{
    [Fact]
    public void AQuestOfEachKindComesProgressesFromPlayCompletesAndPays()
    {
        GameRun.NewProfile();
        LevelsProgressManager.trackLevelCompleted(Level.TUTORIAL, 1, 60f); // the prologue opens the quests button
        GameRun.Start(0);
        // The first mission won after the prologue makes the first quest due at once.
        Singleton<GlobalCallbacksManager>.Instance.singleplayerGameCompleted(7, new List<int> { 0 }, 60f);
        GameRun.Type("wait 2");
        Assert.False(Singleton<QuestsManager>.Instance.isQuestViewed());
        GameRun.Type("tap MainMenuNavigator.showQuests");
        Assert.True(Singleton<QuestsManager>.Instance.isQuestViewed());
        Assert.Contains("Quest/Name: Attack", StandInConsole.Screen());
        for (int i = 0; i < 4; i++) Singleton<GlobalCallbacksManager>.Instance.singleplayerEnemyKilled(2);

        // A restart keeps the quest and its progress, and the kills go on counting.
        StandInPlayer.Reset();
        GameRun.Start(0);
        GlobalCallbacksManager play = Singleton<GlobalCallbacksManager>.Instance;
        QuestsManager quests = Singleton<QuestsManager>.Instance;
        GameRun.Type("tap MainMenuNavigator.showQuests");
        Assert.Contains("Quest/Progress: 4/10", StandInConsole.Screen());
        Assert.Contains("No button calls", GameRun.Type("tap QuestsPanelController.questRewardCollected")); // not done: no collect button
        LevelsProgressManager.trackLevelCompleted(11, 1, 30f); // the hero rescued: hero items can be asked for

        mCoopLevelSettings coopLevel = mCoopLevelsSettings.getSettings().getLevels()[0].level;
        Dictionary<Type, Action> progress = new Dictionary<Type, Action>
        {
            [typeof(EnemyKilledQuest)] = () => play.singleplayerEnemyKilled(2),
            [typeof(SpecificEnemyKilledQuest)] = () => play.coopEnemyKilled(1),
            [typeof(CloneCreatedQuest)] = () => play.singleplayerCloneCreated(1),
            [typeof(LevelCompleteQuest)] = () => play.singleplayerGameCompleted(7, new List<int> { 1, 1, 1, 1, 1 }, 90f),
            [typeof(UnitPurchaseQuest)] = () => mBoughtItemsManager.Instance.setUnitBought(1, 100),
            [typeof(HeroItemPurchaseQuest)] = () => play.heroItemPurchased(3, "HEAD", 80),
            [typeof(FriendCoopMissionQuest)] = () => { play.inviteCoopStarted(coopLevel); play.coopGameStarted(coopLevel.buildIndex, false); },
            [typeof(MultiplayerUnlockQuest)] = () => mUserProgressManager.Instance.setMultiplayerUnlocked(true),
        };
        HashSet<Type> completed = new HashSet<Type>();
        for (int n = 0; n < 20 && completed.Count < progress.Count; n++)
        {
            Quest quest = quests.getCurrentQuest();
            for (int i = quest.getCurrentProgress(); i < quest.getMaxProgress(); i++) progress[quest.GetType()]();
            Assert.True(quest.isCompleted(), quest.getName());
            Assert.Contains("Quest completed!", StandInConsole.Screen());
            completed.Add(quest.GetType());
            if (completed.Count < progress.Count) GameRun.Type("tap QuestsPanelController.newQuestVideo"); // skipped by a video
        }
        Assert.Equal(progress.Count, completed.Count);

        // Opened again, the panel shows the completed quest over it (its completed clip shows the collect button too), and the quest's sound a second later.
        int sounds = AudioSource.playedClips.Count(c => c == "questcompleted");
        GameRun.Type("key Escape", "tap MainMenuNavigator.showQuests", "wait 2");
        Assert.Contains("Completed/Name: " + quests.getCurrentQuest().getName(), StandInConsole.Screen());
        Assert.Equal(sounds + 1, AudioSource.playedClips.Count(c => c == "questcompleted"));
        GameRun.Type("tap QuestCompletedPanelController.done");
        Assert.DoesNotContain("Completed/Name", StandInConsole.Screen());

        int coins = CurrencyManager.GetCurrentMoney();
        int reward = quests.getCurrentQuest().getReward();
        GameRun.Type("tap QuestsPanelController.questRewardCollected");
        Assert.Equal(coins + reward, CurrencyManager.GetCurrentMoney());
        Assert.False(quests.hasQuest());
        Assert.Contains("NoQuest/Timer: 02:59:5", StandInConsole.Screen());
    }
}
