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
        for (int i = 0; i < 20 && CoopTests.missed(output); i++) { both(0.5f); output = b.Run(command); }
        Assert.False(CoopTests.missed(output), output);
    }

    static int count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

    /// <summary>The boss stage running on this copy.</summary>
    static Type stage()
    {
        foreach (mBossStageController s in UnityEngine.Object.FindObjectsOfType<mBossStageController>())
            if (s.enabled) return s.GetType();
        return null;
    }

    /// <summary>A random match on a co-op card (who searches first has the room and is host), both ready, through the preview to the unit selection.</summary>
    void startGiantTogether(Action duringPreview = null, bool bobHosts = false, int card = 2)
    {
        GameRun.Start(5);
        string match = "tap mCoopLevelCardController#" + card + ".clicked";
        if (bobHosts) b.Run("wait 3", "tap MainMenuNavigator.GoPlayMulti", match, "tap mCoopLevelDetailController.playWithRandomPlayer", "wait 2");
        GameRun.Type(match, "tap mCoopLevelDetailController.playWithRandomPlayer");
        if (!bobHosts) b.Run("wait 3", "tap MainMenuNavigator.GoPlayMulti", match, "tap mCoopLevelDetailController.playWithRandomPlayer");
        bothUntil(() => ConnectionController.getInstance().getCoplayer() != null);
        Assert.Equal(!bobHosts, ConnectionController.getInstance().isHost());
        GameRun.Type("tap mCoopLevelDetailController.setReadyPressed");
        b.Send("tap mCoopLevelDetailController.setReadyPressed");
        bothUntil(() => mGameController.instance != null);
        duringPreview?.Invoke();
        bothUntil(() => mCoopGameController.getInstance().isPreviewShown()
            && GameObject.Find("UI/SceneWaiting") == null && GameObject.Find("UI/BuyPanel/UnitSelection") != null);
        Assert.Equal(14 + card, MainSceneManager.getCurrentBuildIndex());
    }

    [Fact]
    public void TheGiantGoesThroughItsStagesOnBothCopiesAndFallsForBoth()
    {
        // Bob hosts: his giant leads, Ann's follows it by his messages
        startGiantTogether(null, true);

        // both clone the rifleman and hold the trigger; the giant's stages are followed on Ann's copy until the end
        List<Type> stages = new List<Type>();
        Action follow = () => { Type s = stage(); if (s != null && (stages.Count == 0 || stages[stages.Count - 1] != s)) stages.Add(s); };
        GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        follow();
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        bothUntil(() => count<mPlayerCharacter>() == 2, follow);
        GameRun.Type("press Shoot");
        bTap("press Shoot");
        Type[] all = { typeof(mGiantWalkingToJumpStageController), typeof(mGiantJumpingToDestinationStageController),
            typeof(mGiantMinionThrowStageController), typeof(mGiantCasualJumpStageController), typeof(mGiantFreeStageController) };
        bothUntil(() => GameObject.Find("UI/Completed") != null || GameObject.Find("UI/Failed") != null, follow);

        Assert.Equal(new[] { all[0], all[1], all[2], all[3], all[4], all[3], all[0] }, stages.GetRange(0, 7));
        // the giant's enemy machine sent its brute and android too; the clouds drift
        Assert.Equal(1, count<mCooldownedEnemyMeeleeController>());
        Assert.Equal(1, count<mAndroidEnemyShootingController>());
        Assert.True(GameObject.Find("Clouds").transform.position.x > 0);
        // the minions the giant threw (as many as the host's giant told) landed and took part
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<mMinionThrowContainer>(), c => !c.enabled);

        // the giant fell: the mission is won on both copies
        Assert.Contains("Completed/coinsText: 200", StandInConsole.Screen());
        string shown = b.Run("screen");
        for (int i = 0; i < 20 && !shown.Contains("Completed/"); i++) { both(0.5f); shown = b.Run("screen"); }
        Assert.Contains("Completed/coinsText: 200", shown);
        Assert.Equal(3, mCoopLevelsProgressManager.getStarsAchieved(16));
    }

    // The twin machine's guards (the co-op enemies) seek the two units, shoot (the juggernaut its second, carrying
    // shot too), die on both copies and pay their coins; the machine's elevator rides by the round time.
    [Fact]
    public void TheTwinMachinesGuardsFightAndFallOnBothCopies()
    {
        startGiantTogether(card: 1);
        Type[] guards = { typeof(mSniperEnemyShootingController), typeof(mJuggernautEnemyShootingController), typeof(mJetpackEnemyChasing) };
        HashSet<Type> shot = new HashSet<Type>();
        bool secondShot = false;
        Action watch = () =>
        {
            foreach (Type g in guards)
                foreach (Component c in UnityEngine.Object.FindObjectsOfType(g))
                    if (c.GetComponent<Animator>().GetBool("shooting")) shot.Add(g);
            secondShot |= count<mBulletCarryingAimedEnemyBulletController>() > 0;
        };
        Transform elevator = GameObject.Find("Elevator").transform;
        float low = elevator.position.y;
        int money = -1;
        Func<bool> allFell = () => !Array.Exists(UnityEngine.Object.FindObjectsOfType<mEnemyTargetSeeker>(), e => e.enabled);
        // each round both run in together, stop among the guards and shoot; whom a round leaves standing, the next one's units and clones fight
        for (int round = 0; round < 3 && !allFell(); round++)
        {
            GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
            bTap("tap mUnitCardManager#0.setSelected");
            bTap("tap mUnitSelectionManager.selectionConfirmed");
            bothUntil(() => count<mPlayerCharacter>() == 2, watch);
            if (money < 0) { Assert.NotEqual(low, elevator.position.y); money = MoneyManager.instance.getMoney(); }
            bTap("press Right");
            GameRun.Type("press Right");
            both(1.5f, watch);
            GameRun.Type("release Right", "press Shoot");
            b.Run("release Right"); // (its unit may have fallen, its controls gone)
            b.Run("press Shoot");
            bothUntil(() => allFell() || count<mPlayerCharacter>() == 0 && GameObject.Find("UI/SceneWaiting") == null && GameObject.Find("UI/BuyPanel/UnitSelection") != null, watch);
            GameRun.Type("release Shoot");
            b.Run("release Shoot");
        }
        Assert.True(allFell());
        both(3, watch);
        Assert.True(Array.TrueForAll(guards, shot.Contains));
        Assert.True(secondShot);
        Assert.True(MoneyManager.instance.getMoney() >= money + 25); // their coins, each copy its share of the damage
        Assert.Matches("TopPanel/Money: [1-9]", b.Run("screen"));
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

        // the hero runs and shoots through his control panel
        float x = hero.transform.position.x;
        GameRun.Type("press Right", "press Plain");
        both(2);
        Assert.True(hero.transform.position.x > x);
        Assert.True(count<mAimedFriendlyBulletController>() > 0);

        // both run into the pit; in the next round the hero comes back as his clone
        GameRun.Type("release Plain", "release Right", "press Left");
        bTap("press Left");
        bothUntil(() => mCloningManager.instance.getCloneCount() == 2 && GameObject.Find("UI/SceneWaiting") == null && count<mPlayerCharacter>() == 0);
        GameRun.Type("tap mUnitCardManager#0.setSelected", "tap mUnitSelectionManager.selectionConfirmed");
        bTap("tap mUnitCardManager#0.setSelected");
        bTap("tap mUnitSelectionManager.selectionConfirmed");
        // copy B lags through the round's start: both clones' spawns reach it in one frame, the hero clone's weapon leaves the list after them
        for (int i = 0; i < 20 * 60 && count<CloneController>() < 2; i++) StandInPlayer.Frame();
        StandInPlayer.RunFor(1f);
        bothUntil(() => count<HeroCloneController>() == 1);
        bothUntil(() => GameRun.Find<HeroCloneController>().transform.position.x > 1f);
        // copy B is idle while this copy (the host) plays on: the giant's spawns and the minions' own messages reach it in one go
        for (int i = 0; i < 15 * 60; i++) StandInPlayer.Frame();
        Assert.DoesNotContain("Exception", b.Run("wait 1"));
    }
}
