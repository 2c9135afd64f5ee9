/*
 * Xunit tests for two boss levels, 12 (Frederico) and 13 (the Contraption), played from a new
 * profile through GameRun commands. Results are checked on the round counter, found components,
 * animator flags, positions, stars and screen text. Most steps poll with waitFor instead of
 * waiting a fixed time, so a check passes as soon as its condition holds within a bounded amount
 * of game time.
 */
using UnityEngine;
using Xunit;

/// <summary>Boss missions: Frederico's and the Contraption's stories, the airdrop, the stages and the boss's defeat.</summary>
public class BossTests
{
    [Fact]
    public void FredericoTellsHisStoryThenFallsToTheAirdroppedClone()
    {
        GameRun.NewProfile();
        GameRun.Start(12);
        // Two tip cards and ten seconds of story bring the level to round 2, where a unit is
        // picked.
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 10");
        Assert.Equal(2, SingleplayerGameController.getInstance().getCurrentRound());

        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 1",
            "tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 2");
        Assert.True(GameObject.Find("AirdropMachine").transform.position.x > 212f);
        Assert.True(GameRun.Find<FredericoBossStageOneController>().enabled);

        // The clone button must produce a unit that has a PlayerHealthCounter, and that unit is
        // kept to check it survived.
        GameRun.Type("tap UiManager.cloneButtonPressed");
        PlayerHealthCounter unit = GameRun.Find<PlayerHealthCounter>();
        Assert.NotNull(unit);
        GameRun.Type("press Left", "release Left", "press Shoot", "wait 4");

        Assert.True(GameObject.Find("UI/MissionCompleted").activeSelf);
        Assert.Equal(3, LevelsProgressManager.getStarsAchieved(12));
        Assert.False(unit.GetComponent<Animator>().GetBool("dead"));
    }
    /// <summary>
    /// Issues up to 80 waits of the given step, so 40 seconds of game time at the default 0.5, and
    /// stops as soon as done is true. The final assert makes a timeout fail the test instead of
    /// letting it go on. The step is formatted with the invariant culture so 0.5 is sent as "0.5",
    /// never "0,5".
    /// </summary>
    private static void waitFor(System.Func<bool> done, float step = 0.5f)
    {
        for (int i = 0; i < 80 && !done(); i++) GameRun.Type("wait " + step.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(done());
    }

    [Fact]
    public void TheAirdropOfTheNextRoundWaitsForThePick()
    {
        GameRun.NewProfile();
        GameRun.Start(12);
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 10",
            "tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 1",
            "tap CardTipsController.nextCard", "tap CardTipsController.nextCard");
        waitFor(() => GameRun.Find<PlayerHealthCounter>() != null);
        // A thousand damage ends the unit, so the round advances to 3.
        GameRun.Find<PlayerHealthCounter>().getHit(1000f); // the laser's hit
        waitFor(() => SingleplayerGameController.getInstance().getCurrentRound() == 3);
        Assert.Contains("Pick a unit", GameRun.Type("wait 10", "screen"));
        // Ten seconds after round 3 starts, no unit exists while the pick is pending. A new unit
        // appears only after the pick below.
        Assert.Null(GameRun.Find<PlayerHealthCounter>()); // the game is paused: no fixed step flies the airdrop on
        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed");
        waitFor(() => GameRun.Find<PlayerHealthCounter>() != null);
    }

    [Fact]
    public void TheContraptionsGunShootsAgainWhenTurnedBackOnWithTheUnitStillInFront()
    {
        GameRun.NewProfile();
        GameRun.Start(13);
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard");
        waitFor(() => SingleplayerGameController.getInstance().getCurrentRound() == 2);
        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed");
        waitFor(() => GameRun.Find<PlayerCharacter>() != null);
        Animator contraption = GameRun.Find<ContraptionBossController>().GetComponent<Animator>();
        GameRun.Type("press Right");
        // Polls every quarter second, so a short shooting phase is not stepped over.
        waitFor(() => contraption.GetBool("shooting2"), 0.25f); // the walking machine turns and its gun finds the unit in front
        // Disabling and then enabling the gun in the same frame, with the unit still in front,
        // must set shooting2 again within a quarter second.
        ContraptionBossController.instance.setGunDisabled(); // as its combat stage does between two shootings
        ContraptionBossController.instance.setGunEnabled();
        GameRun.Type("wait 0.25");
        Assert.True(contraption.GetBool("shooting2"));
    }

    [Fact]
    public void TheContraptionTakesFredericoInThenFallsInItsCombatStageToTheRiflesShots()
    {
        GameRun.NewProfile();
        GameRun.Start(13);
        Assert.Contains("Behold the Contraption!", GameRun.Type("wait 1", "screen"));
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard");
        waitFor(() => GameObject.Find("Frederico") == null); // he runs and jumps into the machine
        Assert.True(GameRun.Find<ContraptionBossController>().GetComponent<Animator>().GetBool("driver"));
        waitFor(() => SingleplayerGameController.getInstance().getCurrentRound() == 2); // the preview ends with a reload

        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed");
        waitFor(() => GameRun.Find<PlayerCharacter>() != null); // dropped by the flying machine
        // Checked to one decimal place, so the drop must land the unit near x = -20.
        Assert.Equal(-20f, GameRun.Find<PlayerCharacter>().transform.position.x, 1);
        Assert.True(GameRun.Find<ContraptionBossWalkStage>().enabled);
        GameRun.Type("press Shoot");
        // The health triangle's vertical scale is read as the boss's remaining health.
        Transform bossHealth = GameObject.Find("Contraption").transform.Find("HealthBar/healthTriangle");
        waitFor(() => GameRun.Find<ContraptionBossCombatStage>().enabled);
        Assert.False(GameRun.Find<ContraptionBossWalkStage>().enabled);
        Assert.True(bossHealth.localScale.y < 0.5f); // hit as it walked by

        GameRun.Type("press Left", "release Left"); // out of the rockets' reach
        // A finer step catches the moment the machine passes x = -14, before the unit turns to
        // shoot right.
        waitFor(() => GameObject.Find("Contraption").transform.position.x < -14f, 0.25f); // it flies over to shoot to the right
        GameRun.Type("press Right", "release Right");
        waitFor(() => GameObject.Find("UI/MissionCompleted") != null);
        Assert.NotNull(GameObject.Find("DestroyedContraption(Clone)"));
        Assert.Equal(3, LevelsProgressManager.getStarsAchieved(13));
        Assert.Contains("UI/MissionCompleted/CoinsEarned: 600", GameRun.Type("screen"));
    }
}
