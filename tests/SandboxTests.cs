using UnityEngine;
using Xunit;

/// <summary>The sandbox: terrain made ahead of the unit, units spawned and kills counted.</summary>
public class SandboxTests
{
    [Fact]
    public void TheSandboxMakesTerrainAheadOfTheUnitAndCountsItsKills()
    {
        GameRun.NewProfile();
        GameRun.Start(4);
        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 2");
        int chunks = Object.FindObjectsOfType<SandboxChunkController>().Length;
        Assert.True(chunks >= 2);
        Assert.Equal(1, PersistedValue.getPersistedInt("sndkln", 0).getValue());

        GameRun.Type("press Right", "wait 7", "release Right", "press Shoot", "wait 3");
        Assert.True(Object.FindObjectsOfType<SandboxChunkController>().Length > chunks);
        Assert.Equal(1, PersistedValue.getPersistedInt("klnkld", 0).getValue());
    }
}
