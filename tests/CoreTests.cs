using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The game's core classes and its settings assets, as the jobs use them.</summary>
public class CoreTests
{
    [Fact]
    public void CoinsSettingsAndSkinsSurviveARestart()
    {
        GameRun.NewProfile();
        List<int> purchased = new List<int>();
        // The handler is subscribed before any unlock, so the list holds exactly the skins
        // unlocked in this test: here only 2.
        Singleton<GlobalCallbacksManager>.Instance.onSkinPurchased += purchased.Add;
        CurrencyManager.AddMoney(120);
        CurrencyManager.SpendMoney(50);
        Singleton<mAudioManager>.Instance.setMusicEnabled(false);
        SkinsManager.Instance.setSkinUnlocked(2);
        Assert.Equal(new List<int> { 2 }, purchased);

        // Every check below runs after Reset, so it passes only for values kept across it. The 70
        // is 120 added minus 50 spent, which holds only if the fresh profile starts with no coins.
        StandInPlayer.Reset();
        Assert.Equal(70, CurrencyManager.GetCurrentMoney());
        Assert.False(Singleton<mAudioManager>.Instance.isMusicEnabled());
        Assert.True(SkinsManager.Instance.isSkinUnlocked(2));
        // Skin 3 was never unlocked, so unlocking skin 2 leaves the other skins locked.
        Assert.False(SkinsManager.Instance.isSkinUnlocked(3));
    }

    [Fact]
    public void EachSettingsAssetFindsWhatTheGameAsksOfIt()
    {
        GameRun.NewProfile();
        Assert.Equal(Level.TUTORIAL, LevelsSettings.getSettings().getLevel(Level.TUTORIAL).buildIndex);
        // No level is registered under index 1, so the lookup returns null instead of throwing.
        Assert.Null(LevelsSettings.getSettings().getLevel(1));
        Assert.NotNull(UnitsSettings.getUnit(0));
        Assert.NotNull(mCoopUnitsSettings.getUnit(0));
        CoopLevel coop = mCoopLevelsSettings.getSettings().getLevels()[0];
        // Assert.Same needs the very same object, so looking a level up by its own build index
        // must return the listed entry, not a copy.
        Assert.Same(coop.level, mCoopLevelsSettings.getSettings().getLevel(coop.level.buildIndex));
        HeroType armstrong = HeroTypesSettings.getSettings().geHeroTypes()[0].heroType;
        Assert.Same(armstrong, HeroTypesSettings.getSettings().getHeroType(armstrong.getGenoType()));
        WeaponItem weapon = WeaponItemSettings.getSettings().getWeaponItems()[0].weaponItem;
        Assert.Same(weapon, WeaponItemSettings.getSettings().getWeaponItem(weapon.getItemId()));
        // The quest offered next must be the one stored under the current quest id.
        Quest first = QuestSettings.getSettings().getNextQuest();
        Assert.Same(first, QuestSettings.getSettings().getQuest(QuestSettings.getSettings().getCurrentQuestId()));
    }
}

/// <summary>The ids the units record under are the ones a clone replays.</summary>
public class RecordIdsTests
{
    [Fact]
    public void ARecordedShotAndAimAreReplayedByTheClone()
    {
        GameRun.NewProfile();
        GameObject clone = new GameObject("clone");
        Animator animator = clone.AddComponent<Animator>();
        // The "shooting" parameter is wired to the clone's die method. The trigger record further
        // down reaches die through this link, and the check that the collider is off depends on
        // it.
        animator.events.Add(new AnimatorParameterEvent { parameter = "shooting", method = "die" });
        CloneController controller = clone.AddComponent<CloneController>();
        BoxCollider2D body = clone.AddComponent<BoxCollider2D>();

        new UnitFloatAnimationRecord(0f, (short)AnimationType.AimingAngle, 30f).applyRecord(controller);
        Assert.Equal(30f, animator.GetFloat("aimingAngle"));
        // Both id sets, cast to short, land on the same "aimingAngle" float: 30 from the animation
        // id, then 45 from the callback id.
        new UnitFloatAnimationRecord(0f, (short)CachableFunctionCallbackType.SET_AIMING_ANGLE, 45f).applyRecord(controller);
        Assert.Equal(45f, animator.GetFloat("aimingAngle"));
        CloneController bazooka = Object.Instantiate(Resources.Load<GameObject>("prefabs/clones/Bazooka")).GetComponent<CloneController>();
        new UnitFloatAnimationRecord(0f, (short)AnimationType.AimingAngle, 0f).applyRecord(bazooka);
        Assert.True(bazooka.transform.Find("ShootPlace").right.y < -0.9f); // its aim turns where its rockets start
        new UnitTriggerAnimationRecord(0f, (short)AnimationType.Shooting).applyRecord(controller);
        // Two frames give the parameter event time to call die before the collider is checked.
        StandInPlayer.RunFrames(2);
        Assert.False(body.enabled);
        new UnitBoolAnimationRecord(0f, (short)AnimationType.Shooting, true).applyRecord(controller);
        Assert.True(animator.GetBool("shooting"));
        new UnitBoolAnimationRecord(0f, (short)CachableFunctionCallbackType.DIE, true).applyRecord(controller);
        Assert.True(animator.GetBool("dead"));
    }
}
