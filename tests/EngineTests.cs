using UnityEngine;
using Xunit;

/// <summary>The engine stand-in reaching the game's own methods: physics triggers, animation events, coroutine waits.</summary>
public class EngineTests
{
    [Fact]
    public void FallingUnitsFeetTriggerTheGroundChecker()
    {
        GameRun.NewProfile();
        GameObject ground = new GameObject("ground");
        ground.layer = 8;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        GameObject unit = new GameObject("unit");
        unit.transform.position = new Vector3(0f, 3f, 0f);
        unit.AddComponent<Rigidbody2D>();
        unit.AddComponent<BoxCollider2D>();
        GameObject feet = new GameObject("feet");
        feet.transform.SetParent(unit.transform, false);
        feet.transform.localPosition = new Vector3(0f, -0.55f, 0f);
        BoxCollider2D sensor = feet.AddComponent<BoxCollider2D>();
        sensor.isTrigger = true;
        sensor.size = new Vector2(0.5f, 0.2f);
        GroundChecker checker = feet.AddComponent<GroundChecker>();

        // After 0.1 s the unit is still falling from y=3, so the feet have not reached the ground.
        StandInPlayer.RunFor(0.1f);
        Assert.False(checker.isOnGround());
        StandInPlayer.RunFor(2f);
        Assert.True(checker.isOnGround());
        // Resting near y=1, the feet sensor (offset -0.55, height 0.2) spans 0.35 to 0.55, which
        // overlaps the ground's top at 0.5.
        Assert.InRange(unit.transform.position.y, 0.9f, 1.1f);
    }

    [Fact]
    public void OpeningTheHeroCageFiresItsClipEvent()
    {
        GameRun.NewProfile();
        GameObject cage = new GameObject("cage");
        Animator animator = cage.AddComponent<Animator>();
        animator.events.Add(new AnimatorParameterEvent { parameter = "opened", method = "performSqueek", delay = 0.5f });
        cage.AddComponent<HeroCageController>();
        // The played-clip list is static, so it is emptied first to keep earlier tests from
        // counting.
        AudioSource.playedClips.Clear();

        HeroCageController.instance.openCage();
        StandInPlayer.RunFor(0.3f);
        Assert.Empty(AudioSource.playedClips);
        // The event has a 0.5 s delay: nothing has played at 0.3 s, and exactly one clip has
        // played by 0.8 s.
        StandInPlayer.RunFor(0.5f);
        Assert.Single(AudioSource.playedClips);
    }
}
