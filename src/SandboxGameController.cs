/*
 * Runs the sandbox mode on top of newGameController. Each round freezes time until a unit is
 * chosen. Spawned units and clones are registered with SandboxGenerator so the level keeps
 * extending ahead of them. The next round, a restart or a mission restart all reload the current
 * scene. Spawn and enemy-kill counts are kept in persisted integers.
 */
using UnityEngine;
using System;

public class SandboxGameController : newGameController
{

    public static Action<int> onSingleGameStarted;
    public static Action<int, int> onSingleGameCompleted;

    private bool playerSelectedUnit = false;

    private bool playerDead = false;

    private int playerUnit = 1;

    protected override void Awake()
    {
        base.Awake();
        // Paired with the removal in OnDestroy, so the kill counter is subscribed only while this
        // controller exists.
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled += this.onEnemyKilled;
    }

    void OnDestroy()
    {
        Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled -= this.onEnemyKilled;
    }

    void RoundStart()
    {
        // Shows the clone number for this round, one more than the clones already made (2 clones
        // shows "3"), and freezes time until a unit is selected.
        CloneCountTextController.showOnlyCloneCount("" + (CloningManager.instance.getCloneCount() + 1));
        Time.timeScale = 0f;
    }

    public static SandboxGameController getInstance()
    {
        return (SandboxGameController)instance;
    }

    public override void unitSelected(int unitId)
    {
        playerSelectedUnit = true;
        playerUnit = unitId;
        startCloning();
    }

    public override void cloneSpawned(GameObject clone)
    {
        base.cloneSpawned(clone);

        SandboxGenerator.instance.addProximityTarget(clone);
    }

    public void startCloning()
    {
        Time.timeScale = 1f;
        UiManager.getInstance().setPlayMode();
        SpawnMachineController.instance.startCloning(playerUnit, CloningManager.instance.getCloneCount());
    }

    public override void spawnUnit(int unitId)
    {
        GameObject obj;

        // Unit id 69 spawns the player's current hero instead of a unit from UnitsSettings.
        if (unitId == 69)
        {
            obj = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().spawn(SpawnMachineController.instance.getSpawnPlace());
        }
        else
        {
            obj = UnitsSettings.getUnit(unitId).unit.spawn(SpawnMachineController.instance.getSpawnPlace());
        }

        SandboxGenerator.instance.addProximityTarget(obj);

        // Each spawned unit adds one to the persisted count under this key.
        PersistedValue.getPersistedInt("sndkln", 0).setValue(PersistedValue.getPersistedInt("sndkln", 0).getValue() + 1);
    }

    public override void playerDied()
    {
        UiManager.getInstance().showDeathDialog();
    }

    public void restart()
    {
        Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
    }

    public override void startNextRound()
    {
        // Time stays frozen and the cloning state is prepared before the scene reloads.
        Time.timeScale = 0f;
        CloningManager.instance.prepareForNextRound();
        Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
    }

    public override void restartMission()
    {
        Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
        CancelMissionProgress();
    }

    public void onEnemyKilled(int unitId)
    {
        PersistedValue.getPersistedInt("klnkld", 0).setValue(PersistedValue.getPersistedInt("klnkld", 0).getValue() + 1);
    }

}
