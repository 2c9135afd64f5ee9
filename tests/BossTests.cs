using UnityEngine;
using Xunit;

/// <summary>Boss missions: Frederico's story, the airdrop, his stages and his defeat.</summary>
public class BossTests
{
    [Fact]
    public void FredericoTellsHisStoryThenFallsToTheAirdroppedClone()
    {
        GameRun.NewProfile();
        GameRun.Start(12);
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 10");
        Assert.Equal(2, SingleplayerGameController.getInstance().getCurrentRound());

        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 1",
            "tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 2");
        Assert.True(GameObject.Find("AirdropMachine").transform.position.x > 212f);
        Assert.True(GameRun.Find<FredericoBossStageOneController>().enabled);

        GameRun.Type("tap UiManager.cloneButtonPressed");
        PlayerHealthCounter unit = GameRun.Find<PlayerHealthCounter>();
        Assert.NotNull(unit);
        GameRun.Type("tap UnitUIManager.goLeft True", "tap UnitUIManager.goLeft False", "tap UnitUIManager.shoot True", "wait 4");

        Assert.True(GameObject.Find("UI/MissionCompleted").activeSelf);
        Assert.Equal(3, LevelsProgressManager.getStarsAchieved(12));
        Assert.False(unit.GetComponent<Animator>().GetBool("dead"));
    }
}
