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

    [Fact]
    public void TheFarBackgroundWrapsByItsScaledWidthAsTheUnitRunsOn()
    {
        GameRun.NewProfile();
        GameRun.Start(4);
        GameRun.Type("tap UnitCardController#0.setSelected", "tap UnitSelectionController.selectionConfirmed", "wait 2", "press Right", "press Shoot");
        Transform camera = GameObject.Find("Main Camera").transform, far = GameObject.Find("FarBackground").transform;
        System.Func<float> place = () => far.position.x - 0.9f * camera.position.x; // it scrolls at 0.9 of the camera's moves
        float before = place();
        for (int i = 0; i < 400 && place() - before < 6f; i++)
        {
            before = place();
            GameRun.Type("wait 0.1");
        }
        Assert.Equal(30f * 0.4f, place() - before, 3); // its offset 30 times its scale 0.4 (the camera's size 6 over 15): the pattern goes on seamlessly
    }
}
