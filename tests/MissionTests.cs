using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mission select and the single-player missions (jobs 17 to 21), from the scene each job starts in.</summary>
public class MissionTests
{
    // The preview of a mission ends with a reload of the scene; then the unit selection waits.
    private static void startMission(int scene)
    {
        GameRun.Start(scene);
        GameRun.Type("wait 12");
    }

    private static void cloneUnit(int card)
    {
        GameRun.Type("tap UnitCardController#" + card + ".setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 1");
    }

    private static string screen() { return GameRun.Type("screen"); }

    [Fact]
    public void PrologueRunsThroughItsStoryCardsWithItsFreeUnit()
    {
        GameRun.NewProfile();
        GameRun.Start(6);
        Assert.Contains("Frederico has stolen the cloning machine.", screen());
        GameRun.Type("tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "tap CardTipsController.nextCard", "wait 14");
        Assert.Contains("Run, jump and shoot", screen());
        Assert.Equal(1, GameRun.Find<PlayerCharacter>().getUnitId());
        GameRun.Type("tap CardTipsController.nextCard", "tap UnitUIManager.goRight True", "wait 7", "tap UnitUIManager.goRight False");
        for (int i = 0; i < 5; i++) GameRun.Type("tap UnitUIManager.shoot True");
        GameRun.Type("wait 3");
        Assert.Contains("UI/MissionCompleted/Title: Mission completed", screen());
        Assert.Equal(1, LevelsProgressManager.getStarsAchieved(6));
        Assert.Equal(100, CurrencyManager.GetCurrentMoney());
    }

    [Fact]
    public void DeathStartsTheNextRoundWithTheEarlierRoundAsAClone()
    {
        GameRun.NewProfile();
        startMission(7);
        Assert.Contains("Pick a unit", screen());
        cloneUnit(0);
        GameRun.Type("tap UnitUIManager.shoot True", "tap UnitUIManager.goRight True", "wait 2", "tap UnitUIManager.goRight False", "wait 2",
            "tap UnitUIManager.shoot False");
        Assert.Contains("UI/TopPanel/Money: 50", screen());
        float x = GameRun.Find<PlayerCharacter>().transform.position.x;
        for (int i = 0; i < 40 && GameRun.Find<DeathDialogController>() == null; i++) GameRun.Type("wait 1");
        Assert.Contains("Your clone died", screen());
        GameRun.Type("tap DeathDialogController.nextRound");
        Assert.Contains("UI/TopPanel/CloneCount: 2/3", screen());
        cloneUnit(0);
        GameRun.Type("wait 8");
        CloneController clone = GameRun.Find<CloneController>();
        Assert.NotNull(clone);
        Assert.Equal(x, clone.transform.position.x, 1);
    }
}
