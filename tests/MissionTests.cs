/*
 * Plays the single-player side: mission select's cards, details and unlocks, and the missions in
 * scenes 6 to 13, won, lost, paused or restarted. A clone's death starts the next round, where the
 * earlier round's run is replayed by a clone. Each test starts on a new profile.
 * StandInPlayer.Reset followed by GameRun.Start switches scene while the saved progress stays,
 * which the stars, records and restart checks rely on. Game time moves only through the console's
 * wait commands or StandInPlayer.Frame. Every timed check is therefore a fixed wait or a poll with
 * a bounded count that asserts afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mission select and the single-player missions (jobs 17 to 21), from the scene each job starts in.</summary>
public class MissionTests
{
    // The preview of a mission (The Machine's after its story card) ends with a reload of the scene; then the unit selection waits.
    private static void startMission(int scene)
    {
        GameRun.Start(scene);
        // Scenes other than 7 get wait 0 so the command list keeps its shape; the 5 and 16 seconds
        // cover the preview and the scene's reload.
        GameRun.Type("wait 5", scene == 7 ? "tap CardTipsController.nextCard" : "wait 0", "wait 16"); // the Machine has its story card
    }

    private static void cloneUnit(int card)
    {
        // Selecting a card and confirming it spawns that unit for the round; the two-second wait
        // lets it appear.
        GameRun.Type("tap UnitCardController#" + card + ".setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 2");
    }

    private static string screen() { return GameRun.Type("screen"); }

    [Fact]
    public void PrologueRunsThroughItsStoryCardsWithItsFreeUnit()
    {
        GameRun.NewProfile();
        GameRun.Start(6);
        Assert.Contains("Frederico has stolen the cloning machine.", screen());
        // Three taps go through the opening story cards, and 14 seconds reach the card that
        // teaches the controls.
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 14");
        Assert.Contains("Run, jump and shoot", screen());
        // The prologue fields unit 1 with nothing bought.
        Assert.Equal(1, GameRun.Find<PlayerCharacter>().getUnitId());
        GameRun.Type("tap CardTipsController.nextCard", "press Right", "wait 7", "release Right");
        for (int i = 0; i < 5; i++) GameRun.Type("press Shoot", "wait 1", "release Shoot"); // a rocket each, the button back after its cooldown
        GameRun.Type("wait 3");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());
        Assert.Equal(1, LevelsProgressManager.getStarsAchieved(6));
        Assert.Equal(100, CurrencyManager.GetCurrentMoney());
        Assert.Contains("UI/MissionCompleted/Reward: Mission 1: 'The Machine' unlocked!", screen()); // its star opens the next mission
    }

    [Fact]
    public void DeathStartsTheNextRoundWithTheEarlierRoundAsAClone()
    {
        GameRun.NewProfile();
        // Unit 3, the medic checked below, is marked bought, so its card is in the round's list.
        mBoughtItemsManager.Instance.setUnitBought(3, 0);
        startMission(7);
        Assert.Contains("Pick a unit", screen());
        Assert.Contains("No button calls", GameRun.Type("tap UnitCardController#1.setSelected")); // the round's money pays the rifleman alone
        cloneUnit(0);
        // Shoot is held through the run so the round earns at least the 25 the medic costs.
        GameRun.Type("press Shoot", "press Right", "wait 2", "release Right", "wait 2",
            "release Shoot");
        int money = MoneyManager.instance.getMoney();
        Assert.True(money >= 25);
        Assert.Contains("UI/TopPanel/Money: " + money, screen());
        float x = GameRun.Find<PlayerCharacter>().transform.position.x;
        // Up to 20 seconds, forty half-second steps, for this unit to die.
        for (int i = 0; i < 40 && !screen().Contains("Your clone died"); i++) GameRun.Type("wait 0.5");
        Assert.Contains("Your clone died", screen());
        // The handler is on transitionStarted only while the frames run and is removed after, so
        // it cannot set the flag in later tests; up to 600 frames wait for the dialog's own move.
        bool changing = false;
        System.Action<int> started = index => changing = true;
        SceneTransitionManager.transitionStarted += started;
        for (int i = 0; i < 600 && !changing; i++) StandInPlayer.Frame(); // the dialog's own change to the next round
        SceneTransitionManager.transitionStarted -= started;
        GameRun.Type("tap DeathDialogController.nextRound"); // tapped during that change: still one round on
        // The clone count reads 2 of 3, so the tap made during that change moved on one round
        // only.
        Assert.Contains("UI/TopPanel/CloneCount: 2/3", screen());
        cloneUnit(1); // the medic, bought in the shop, for 25 of the round's money (the next card the money pays)
        // The round's money drops by exactly the medic's 25.
        Assert.Contains("UI/TopPanel/Money: " + (money - 25), screen());
        GameRun.Type("wait 6");
        CloneController clone = GameRun.Find<CloneController>();
        Assert.NotNull(clone);
        // Rounded to one decimal, the clone stands where the first unit was when its run ended.
        Assert.Equal(x, clone.transform.position.x, 1);

        PlayerCharacter medic = GameRun.Find<PlayerCharacter>();
        Assert.Equal(3, medic.getUnitId());
        GameRun.Type("press Jump");
        // A pressed Jump lifts the medic above y 1.5 before it is released.
        Assert.True(medic.transform.position.y > 1.5f);
        // Setting the aim slider to 1 and waiting two seconds turns the animator's aiming angle
        // past 0.9.
        GameRun.Type("release Jump", "tap Slider.set_value 1", "wait 2");
        Assert.True(medic.GetComponent<Animator>().GetFloat("aimingAngle") > 0.9f);
        GameRun.Type("press Special", "release Special");
        Assert.NotNull(GameRun.Find<MedkitController>());
        Assert.Contains("No control button Special", GameRun.Type("press Special")); // its button waits out the cooldown
    }

    // Each level type won with one clone: run right shooting, stop, wait for the level's own victory.
    [Theory]
    [InlineData(7, 16, 7, 10)]  // destroy the enemy cloning machine
    [InlineData(8, 12, 3, 5)]   // kill all the enemy clones
    [InlineData(9, 12, 0, 45)]  // defend the cloning machine until the timer runs down
    [InlineData(10, 20, 7, 8)]  // the horde: kill all, after its cinematic
    [InlineData(11, 12, 5, 10)] // destroy the machine and free the hero
    public void EachLevelTypeIsWonAndItsRewardsKept(int scene, int preview, int run, int wait)
    {
        // preview is the wait before the pick, run the seconds Right is held, and wait the seconds
        // after it; scene 9's run of 0 keeps the unit in place while the 45-second defence timer
        // runs down.
        GameRun.NewProfile();
        GameRun.Start(scene);
        GameRun.Type("wait 5", scene == 7 ? "tap CardTipsController.nextCard" : "wait 0", "wait " + preview); // the Machine has its story card
        cloneUnit(0);
        GameRun.Type("press Shoot", "press Right", "wait " + run, "release Right", "wait " + wait);
        string shown = screen();
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", shown);
        // One clone and a full win give three stars, a clones record of 1 and 200 coins, all on a
        // profile that began with none.
        Assert.Contains("UI/MissionCompleted/CoinsEarned: 200", shown);
        Assert.Matches("UI/MissionCompleted/Reward: Mission [123]: '[^']+' unlocked!", shown); // three stars open the missions that need them
        Assert.Equal(3, LevelsProgressManager.getStarsAchieved(scene));
        Assert.Equal(1, LevelsProgressManager.getClonesRecord(scene));
        Assert.Equal(200, CurrencyManager.GetCurrentMoney());
    }

    // The enemy machines' later spawns: each new kind comes at the standing unit, shoots at it (its clip, its own
    // bullets) and dies to its fire, which is held until the unit is hit or shot at.
    [Theory]
    [InlineData(11, 70, new[] { typeof(SniperEnemyShootingController), typeof(AndroidEnemyShootingManager), typeof(JetpackEnemyChasing), typeof(EnemyDistanceKeepingUnitChasing) })]
    [InlineData(7, 90, new[] { typeof(JuggernautEnemyShootingController), typeof(BulletCarryingAimedEnemyBulletController), typeof(EnemyGiantSmartChasing), typeof(MultiEnemyBulletController) })]
    public void NewEnemiesSeekShootAndDie(int scene, int seconds, System.Type[] kinds)
    {
        GameRun.NewProfile();
        startMission(scene);
        cloneUnit(0);
        // The health bar's y scale is read as health, 1 being full.
        Transform bar = GameRun.Find<PlayerCharacter>().transform.Find("HealthBar/healthTriangle");
        var seen = new System.Collections.Generic.HashSet<System.Type>();
        var shot = new System.Collections.Generic.HashSet<System.Type>();
        bool firing = false;
        // Steps in quarter-seconds until the limit, 70 or 90 seconds, or until health reaches 0;
        // health is read after each step, so the threat check compares with the value before it.
        for (float t = 0, health = 1; t < seconds && health > 0; t += 0.25f, health = bar.localScale.y)
        {
            GameRun.Type("wait 0.25");
            foreach (System.Type kind in kinds)
                foreach (Component c in Object.FindObjectsOfType(kind))
                {
                    seen.Add(kind);
                    // A kind without an Animator counts as shooting as soon as it is seen, because
                    // the null check falls back to true.
                    if (c.GetComponent<Animator>()?.GetBool("shooting") ?? true) shot.Add(kind);
                }
            // A threat is a drop in health since the last step, or any enabled seeker that is
            // shooting or stands below x 8; fire is held only then.
            bool threat = bar.localScale.y < health || Object.FindObjectsOfType<EnemyTargetSeeker>().Any(e => e.enabled && (e.GetComponent<Animator>().GetBool("shooting") || e.transform.position.x < 8));
            // Press and release are sent only on a change, since a held button keeps firing.
            if (threat != firing) GameRun.Type(threat ? "press Shoot" : "release Shoot");
            firing = threat;
        }
        // The unit must still live, and every listed kind must have appeared at least once.
        Assert.True(bar.localScale.y > 0);
        Assert.True(kinds.All(seen.Contains));
        Assert.True(kinds.All(k => shot.Contains(k) || k == typeof(EnemyGiantSmartChasing))); // the giant's shot is a trigger: its spread bullet shows it
        Assert.All(Object.FindObjectsOfType<EnemyTargetSeeker>().Where(e => e.name.EndsWith("(Clone)")), e => Assert.False(e.enabled)); // all dead
    }

    // The missions' props, each in its scene: the arena's balcony, the inventor's beep, the coins of the completed
    // dialog while paused, Frederico's crashed helicopter, the contraption's elevator and the killzone under its ground.
    [Fact]
    public void MissionPropsPlayTheirPartsInTheirScenes()
    {
        GameRun.NewProfile();
        startMission(8);
        GameObject balcony = GameObject.Find("Balcony");
        Assert.True(balcony.activeSelf);
        // The played clips are cleared just before the pick, so a beep found after it came from
        // that pick.
        AudioSource.playedClips.Clear();
        cloneUnit(0);
        Assert.Contains("beep", AudioSource.playedClips);
        GameRun.Type("press Shoot", "press Right", "wait 3", "release Right");
        Assert.False(balcony.activeSelf); // it leaves a few seconds into each played round
        GameRun.Type("wait 5");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());
        ParticleSystem coins = GameObject.Find("UI/MissionCompleted/CoinsDrop").GetComponent<ParticleSystem>();
        // The completed dialog sets the time scale to 0, yet the coin particles' time still moves
        // on over the next second.
        float shown = coins.time;
        GameRun.Type("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(coins.time > shown);

        StandInPlayer.Reset();
        GameRun.Start(12);
        Rigidbody2D wreck = GameObject.Find("CrashedHelicopter").GetComponent<Rigidbody2D>();
        // Two story cards and one second later the wreck falls as a dynamic body; three seconds on
        // it is static, its collider off, and it rests between y 0 and 2.
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 1");
        Assert.Equal(RigidbodyType2D.Dynamic, wreck.bodyType);
        GameRun.Type("wait 3");
        Assert.Equal(RigidbodyType2D.Static, wreck.bodyType);
        Assert.False(wreck.GetComponent<Collider2D>().enabled);
        Assert.InRange(wreck.transform.position.y, 0f, 2f); // it fell to the ground first

        StandInPlayer.Reset();
        GameRun.Start(13);
        GameRun.Type("wait 1", "tap CardTipsController.nextCard", "tap CardTipsController.nextCard");
        // Up to 40 seconds for scene 13 to reach round 2 before a unit is picked.
        for (int i = 0; i < 80 && SingleplayerGameController.getInstance().getCurrentRound() < 2; i++) GameRun.Type("wait 0.5");
        cloneUnit(0);
        Transform elevator = GameObject.Find("Elevator").transform;
        // Up to 20 seconds for the unit to spawn; the elevator's y at that moment is the height it
        // is compared with.
        for (int i = 0; i < 40 && GameRun.Find<PlayerCharacter>() == null; i++) GameRun.Type("wait 0.5");
        float low = elevator.position.y;
        Transform unit = GameRun.Find<PlayerCharacter>().transform;
        GameRun.Type("press Left", "wait 2");
        Assert.NotEqual(low, elevator.position.y); // it rides up and down by the round time
        // Its y stays between -4.25 and -0.25.
        Assert.InRange(elevator.position.y, -4.25f, -0.25f);
        for (int i = 0; i < 60 && !screen().Contains("Your clone died"); i++) GameRun.Type("wait 0.5");
        Assert.Contains("Your clone died", screen());
        Assert.True(unit.position.x < -60 && unit.position.y < -9); // off the ground's end into the killzone
    }

    [Fact]
    public void StarsAndRecordsAreShownOnTheCardsAgainAfterARestart()
    {
        GameRun.NewProfile();
        GameRun.Start(1);
        // On a new profile only the first card's button takes taps.
        Assert.Equal(new[] { true, false, false }, cardButtons().Take(3));
        GameRun.Type("tap LevelCardController#0.clicked");
        // The first card opens scene 6, the prologue.
        Assert.Equal(6, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        StandInPlayer.Reset();
        GameRun.Start(8);
        // Scene 8 is won with one clone, then exit goes back to mission select, scene 1.
        GameRun.Type("wait 12");
        cloneUnit(0);
        GameRun.Type("press Shoot", "press Right", "wait 3", "release Right", "wait 5",
            "tap UiManager.exitPressed");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        StandInPlayer.Reset();
        GameRun.Start(1);
        // After the restart the arena's card shows three stars and the first three cards all take
        // taps.
        Assert.Equal(3, arenaStars());
        Assert.Equal(new[] { true, true, true }, cardButtons().Take(3));
        GameRun.Type("tap LevelCardController#2.clicked"); // the arena's card
        string shown = screen();
        Assert.Contains("Canvas/MissionDetail/Goal: Eliminate all of the enemy clones!", shown);
        Assert.Contains("Canvas/MissionDetail/ClonesRecord: 1", shown);
        // The detail shows 0 coins for the mission already won, against 200 on an unwon mission's
        // detail in the next test.
        Assert.Contains("Canvas/MissionDetail/Coins: 0", shown);
        Assert.Equal(3, GameRun.Find<LevelDetailController>().GetComponentsInChildren<UnityEngine.UI.Image>().Count(i => i.gameObject.name == "Star" && i.enabled));
        GameRun.Type("tap MissionsSelectNavigator.GoToMissionFinal");
        Assert.Equal(8, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MissionSelectShowsCardsDetailAndDialogs()
    {
        GameRun.NewProfile();
        GameRun.Start(1);
        Assert.Equal(new[] { true, false }, cardButtons().Take(2));
        LevelsProgressManager.trackLevelCompleted(6, 1, 60); // the prologue done, as its completed dialog records it
        // The restart builds the cards again from the recorded star.
        StandInPlayer.Reset();
        GameRun.Start(1);
        Assert.Equal(new[] { true, true }, cardButtons().Take(2));
        GameRun.Type("tap LevelCardController#1.clicked");
        string shown = screen();
        Assert.Contains("Canvas/MissionDetail/Name: The Machine", shown);
        Assert.Contains("Canvas/MissionDetail/Goal: Destroy the enemy cloning machine", shown);
        Assert.Contains("Canvas/MissionDetail/Coins: 200", shown);
        Assert.Contains("Canvas/MissionDetail/ClonesRecord: /", shown);
        // With no coins the sandbox stays locked; with 500 added, unlocking takes all 500.
        GameRun.Type("tap LevelDetailController.hideDetail", "tap MissionsSelectNavigator.showSandbox", "tap mSandboxDetailController.unlockForCoins");
        Assert.False(mSandboxDetailController.isSandboxUnlocked());
        CurrencyManager.AddMoney(500);
        GameRun.Type("tap MissionsSelectNavigator.showSandbox", "tap mSandboxDetailController.unlockForCoins");
        Assert.Equal(0, CurrencyManager.GetCurrentMoney());
        Assert.Contains("Canvas/SandboxDetail/Unlocked/Kills: 0", screen());
        GameRun.Type("tap mSandboxDetailController.hide", "tap MissionsSelectNavigator.AllMissionUnlock");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        GameRun.Type("tap LevelCardController#2.clicked"); // the Arena: 2 stars needed, 1 held, unlock unpaid
        Assert.Contains("Canvas/MissionLocked/StarsLeft: 1", screen());
        // Paid is true only around the unlockAll tap, so that purchase goes through and later
        // tests find billing unpaid again.
        UnityEngine.Purchasing.StandInBilling.Paid = true;
        GameRun.Type("tap MissionLockedDialogController.unlockAll");
        UnityEngine.Purchasing.StandInBilling.Paid = false;
        GameRun.Type("tap MissionLockedDialogController.hide", "tap LevelCardController#2.clicked");
        Assert.Contains("Canvas/MissionDetail/Name: The Arena", screen());
        GameRun.Type("tap LevelDetailController.hideDetail");
        // Escape from mission select goes back to scene 0.
        GameRun.Type("key Escape");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    private static bool[] cardButtons()
    {
        // One bool per level card, in the order FindObjectsOfType returns them; the tests compare
        // only the first two or three.
        return Object.FindObjectsOfType<LevelCardController>().Select(card => card.GetComponent<UnityEngine.UI.Button>().interactable).ToArray();
    }

    private static int arenaStars()
    {
        // First throws when no card is named The Arena; its stars are counted as child texts whose
        // names start with Active.
        LevelCardController arena = Object.FindObjectsOfType<LevelCardController>()
            .First(card => card.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text == "The Arena");
        return arena.GetComponentsInChildren<UnityEngine.UI.Text>().Count(t => t.gameObject.name.StartsWith("Active"));
    }

    [Fact]
    public void OutOfClonesTheMissionFails()
    {
        GameRun.NewProfile();
        startMission(8);
        // One round for each of the three clones: each unit runs right without shooting and is
        // waited on for up to 40 seconds; no next round is tapped after the third.
        for (int round = 1; round <= 3; round++)
        {
            cloneUnit(0);
            GameRun.Type("press Right", "wait 3", "release Right");
            // Either text ends the wait, because after the last clone the mission-failed dialog is
            // expected instead of the death dialog.
            for (int i = 0; i < 80 && !screen().Contains("Your clone died") && !screen().Contains("Mission failed"); i++) GameRun.Type("wait 0.5");
            if (round < 3) GameRun.Type("tap DeathDialogController.nextRound");
        }
        string shown = screen();
        Assert.Contains("UI/MissionFailed/Title: Mission failed", shown);
        Assert.Contains("UI/MissionFailed/Reason: You have used all of your clones!", shown);
        Assert.Equal(0, LevelsProgressManager.getStarsAchieved(8));
    }

    [Fact]
    public void AFasterWinWithMoreClonesKeepsTheRecordOfFewerClones()
    {
        GameRun.NewProfile();
        LevelsProgressManager.trackLevelCompleted(8, 1, 999f); // an earlier, slow win with one clone, as its completed dialog records it
        startMission(8);
        cloneUnit(0);
        GameRun.Type("press Right", "wait 3", "release Right");
        for (int i = 0; i < 80 && !screen().Contains("Your clone died"); i++) GameRun.Type("wait 0.5");
        GameRun.Type("tap DeathDialogController.nextRound");
        cloneUnit(0);
        GameRun.Type("press Shoot", "press Right", "wait 3", "release Right", "wait 5");
        // Two clones and a time under 999 seconds, yet the clones record stays 1 and the time
        // record stays 999.
        Assert.Contains("UI/MissionCompleted/ClonesUsed: 2", screen());
        Assert.Equal(1, LevelsProgressManager.getClonesRecord(8));
        Assert.Equal(999, LevelsProgressManager.getTimeRecord(8));
    }

    [Fact]
    public void PauseRestartAndExit()
    {
        GameRun.NewProfile();
        startMission(7);
        cloneUnit(0);
        GameRun.Type("tap UiManager.pausePressed");
        Assert.Contains("UI/Options/Title: Paused", screen());
        // Pause sets the time scale to 0; hiding the options brings it back to 1, and one second
        // of Right carries the unit past x 4.
        Assert.Equal(0f, Time.timeScale);
        GameRun.Type("tap UiManager.hideOptions", "press Right", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameRun.Find<PlayerCharacter>().transform.position.x > 4);
        GameRun.Type("release Right", "tap UiManager.pausePressed");
        Assert.Contains("Break it.", GameRun.Type("tap UiManager.restartPressed", "wait 5", "screen")); // The Machine's story card again
        GameRun.Type("tap CardTipsController.nextCard", "wait 6");
        // After the restart no unit is on the field until the preview has ended and a card is
        // picked.
        Assert.Null(GameRun.Find<PlayerCharacter>());
        Assert.Contains("UI/Objective/Text: Destroy the enemy cloning machine!", screen());
        GameRun.Type("tap PreviewSkipController.showSkipButton", "tap PreviewSkipController.skipPreview", "wait 1"); // the preview, sped up
        // The skipped preview leads to round 1 of 3.
        Assert.Contains("UI/TopPanel/CloneCount: 1/3", screen());
        GameRun.Type("tap UiManager.pausePressed", "tap UiManager.exitPressed");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        // Exiting from the pause menu leaves mission select at time scale 1, not the 0 the pause
        // set.
        Assert.Equal(1f, Time.timeScale);
    }
}
