using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The co-op boss mission (the giant) with two copies: copy A here, copy B the example as a child process (as in CoopTests).</summary>
public class CoopBossTests : IDisposable
{
    readonly StandInServer.Server server;
    readonly CoopTests.Copy b;

    public CoopBossTests()
    {
        server = StandInServer.Server.Start(0);
        StandInServer.Settings.Port = server.Port;
        StandInServer.Rooms.Start(0);
        string data = GameRun.NewProfile("b");
        prepare("bob@boss.test", "Bob");
        Environment.SetEnvironmentVariable("STANDIN_PROFILE", "a");
        StandInPlayer.Reset();
        prepare("ann@boss.test", "Ann");
        b = new CoopTests.Copy(data, "b", server.Port, StandInServer.Rooms.Port);
    }

    /// <summary>A phone after its first starts: logged in (a new account) with a nickname, ads set, co-op open, the four stars that open the giant.</summary>
    static void prepare(string email, string nickname)
    {
        CoopTests.login(email, nickname);
        Singleton<mAdsManager>.Instance.setAdsOn(false);
        Singleton<mUserProgressManager>.Instance.setMultiplayerUnlocked(true);
        mCoopLevelsProgressManager.setLevelStarsAchieved(14, 2);
        mCoopLevelsProgressManager.setLevelStarsAchieved(15, 2);
        PlayerPrefs.Save();
    }

    public void Dispose()
    {
        b.Dispose();
        ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();
        StandInServer.Rooms.Stop();
        server.Stop();
        StandInPlayer.Reset();
    }

    /// <summary>Both copies run for the same game time, this copy frame by frame with a look after each frame.</summary>
    void both(float seconds, Action eachFrame = null)
    {
        b.Send("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        for (int i = 0; i < seconds * 60; i++) { StandInPlayer.Frame(); eachFrame?.Invoke(); }
        b.Read();
    }

    void bothUntil(Func<bool> done, Action eachFrame = null)
    {
        for (int i = 0; i < 120 && !done(); i++) both(0.5f, eachFrame);
        Assert.True(done());
    }

    /// <summary>Copy B taps once the control is there on its side (its copy may be a little behind).</summary>
    void bTap(string command)
    {
        string output = b.Run(command);
        for (int i = 0; i < 20 && output.Contains("No active"); i++) { both(0.5f); output = b.Run(command); }
        Assert.DoesNotContain("No active", output);
    }

    static int count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

    /// <summary>The boss stage running on this copy.</summary>
    static Type stage()
    {
        foreach (mBossStageController s in UnityEngine.Object.FindObjectsOfType<mBossStageController>())
            if (s.enabled) return s.GetType();
        return null;
    }

    /// <summary>A random match on the giant (Ann searches first: her room, she is host), both ready, through the preview to the unit selection.</summary>
    void startGiantTogether(Action duringPreview = null)
    {
        GameRun.Start(5);
        GameRun.Type("tap mCoopLevelCardController#2.clicked", "tap mCoopLevelDetailController.playWithRandomPlayer");
        b.Run("wait 3", "tap MainMenuNavigator.GoPlayMulti", "tap mCoopLevelCardController#2.clicked", "tap mCoopLevelDetailController.playWithRandomPlayer");
        bothUntil(() => ConnectionController.getInstance().getCoplayer() != null);
        Assert.True(ConnectionController.getInstance().isHost());
        GameRun.Type("tap mCoopLevelDetailController.setReadyPressed");
        b.Send("tap mCoopLevelDetailController.setReadyPressed");
        bothUntil(() => mGameController.instance != null);
        duringPreview?.Invoke();
        bothUntil(() => mCoopGameController.getInstance().isPreviewShown()
            && GameObject.Find("UI/SceneWaiting") == null && GameObject.Find("UI/BuyPanel/UnitSelection") != null);
        Assert.Equal(16, MainSceneManager.getCurrentBuildIndex());
    }

    [Fact]
    public void TheGiantGoesThroughItsStagesOnBothCopiesAndFallsForBoth()
    {
        startGiantTogether();

        // both clone the rifleman and hold the trigger; the giant's stages are followed on both copies until the end
        List<Type> stages = new List<Type>();
        HashSet<Type> seenOnB = new HashSet<Type>();
        Action follow = () => { Type s = stage(); if (s != null && (stages.Count == 0 || stages[stages.Count - 1] != s)) stages.Add(s); };
        GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        follow();
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        bothUntil(() => count<mPlayerCharacter>() == 2, follow);
        GameRun.Type("tap UnitUIManager.shoot True");
        bTap("tap UnitUIManager.shoot True");
        // copy B is idle while this copy plays on: the spawns and the minions' own messages reach it in one go
        for (int i = 0; i < 15 * 60; i++) { StandInPlayer.Frame(); follow(); }
        Assert.DoesNotContain("Exception", b.Run("wait 1"));
        Type[] all = { typeof(mGiantWalkingToJumpStageController), typeof(mGiantJumpingToDestinationStageController),
            typeof(mGiantMinionThrowStageController), typeof(mGiantCasualJumpStageController), typeof(mGiantFreeStageController) };
        bothUntil(() =>
        {
            // copy B's stages: a tap reaches a stage component there only while it is enabled
            foreach (Type s in all)
                if (!seenOnB.Contains(s) && !b.Run("tap " + s.Name + ".get_enabled").Contains("No active")) seenOnB.Add(s);
            return GameObject.Find("UI/Completed") != null || GameObject.Find("UI/Failed") != null;
        }, follow);

        Assert.Equal(new[] { all[0], all[1], all[2], all[3], all[4], all[3], all[0] }, stages.GetRange(0, 7));
        Assert.Equal(5, seenOnB.Count);
        // the minions the host's giant threw landed and took part
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<mMinionThrowContainer>(), c => !c.enabled);

        // the giant fell: the mission is won on both copies
        Assert.Contains("Completed/coinsText: 200", StandInConsole.Screen());
        string shown = b.Run("screen");
        for (int i = 0; i < 20 && !shown.Contains("Completed/"); i++) { both(0.5f); shown = b.Run("screen"); }
        Assert.Contains("Completed/coinsText: 200", shown);
        Assert.Equal(3, mCoopLevelsProgressManager.getStarsAchieved(16));
    }

    [Fact]
    public void TheRescuedHeroPlaysInCoopOnBothCopies()
    {
        // Ann has rescued the hero; in the mission she has the coins of his price (as earned in earlier rounds)
        LevelsProgressManager.trackLevelCompleted(11, 1, 30f);
        startGiantTogether(() => MoneyManager.instance.setMoney(Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getBluePrice()));

        // Ann picks the hero card (after the rifleman's: the dearer), Bob the rifleman
        Assert.Contains("Card(Clone)/unitName: Hero", StandInConsole.Screen());
        GameRun.Type("tap mUnitCardManager#1.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        bothUntil(() => count<mPlayerCharacter>() == 2);
        mHeroUnitController hero = GameRun.Find<mHeroUnitController>();
        Assert.True(hero.hasAuthority());
        Assert.Equal(0, MoneyManager.instance.getMoney());
        bTap("tap mHeroUnitController.get_enabled");

        // the hero runs and shoots through his control panel
        float x = hero.transform.position.x;
        GameRun.Type("tap HeroUIManager.goRight True", "tap HeroUIManager.shoot True");
        both(2);
        Assert.True(hero.transform.position.x > x);
        Assert.True(count<mAimedFriendlyBulletController>() > 0);

        // both run into the pit; in the next round the hero comes back as his clone on both copies (Ann's own hero
        // here, the co-player's there)
        GameRun.Type("tap HeroUIManager.shoot False", "tap HeroUIManager.goRight False", "tap HeroUIManager.goLeft True");
        bTap("tap UnitUIManager.goLeft True");
        bothUntil(() => mCloningManager.instance.getCloneCount() == 2 && GameObject.Find("UI/SceneWaiting") == null && count<mPlayerCharacter>() == 0);
        GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        bothUntil(() => count<HeroCloneController>() == 1);
        bTap("tap HeroCloneController.get_enabled");
        bothUntil(() => GameRun.Find<HeroCloneController>().transform.position.x > 1f);
    }
}
