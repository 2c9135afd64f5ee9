/*
 * Decides when a level is won from its type. DESTROY_ALL wins 2s after the enemy unit count drops
 * below 1. DESTROY_MACHINE wins 1.5s after the last registered machine falls. HERO_RESCUE opens
 * the cage and wins 3s after a machine is destroyed. BOSS_FIGHT wins at once on bossKilled. Counts
 * come from GlobalCallbacksManager events, subscribed and reset in RoundAwake, and win reaches
 * gameWon at most once per instance.
 */
using UnityEngine;

public class VictoryConditions : MonoBehaviour {
	public static VictoryConditions instance;
	
	private LevelSettings.LevelType type;
	
	private bool won = false;
	
	private int enemyUnitCount = 0;
	private int enemyMachineCount = 0;
	
	public void MissionAwake() {
		instance = this;
		init ();
	}
	
	public void RoundAwake () {
		// OnDestroy removes these handlers, so each round's instance holds only its own
		// subscription.
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled += onEnemyKilled;
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemySpawned += onEnemySpawn;
		enemyMachineCount = 0;
		enemyUnitCount = 0;
	}
	
	protected void init() {
		type = LevelsSettings.getCurrentLevelSettings().type;
	}
	
	protected void win () {
		// Guards against several delayed Invoke calls each reporting a win.
		if (won) {
			return;
		}
		won = true;
		newGameController.instance.gameWon();
	}
	
	protected void checkDeathmatchVictory() {
		if (enemyUnitCount < 1) {
			// Invoke looks win up by name, so renaming the method breaks every delayed win.
			Invoke ("win", 2f);
		}
	}

	protected void OnDestroy() {
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled -= onEnemyKilled;
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemySpawned -= onEnemySpawn;
	}
	
	public void bossKilled() {
		if (type == LevelSettings.LevelType.BOSS_FIGHT) {
			win ();
		}
	}
	
	public void registerEnemyMachine() {
		enemyMachineCount++;
	}
	
	public void onEnemySpawn(int unitId) {
		enemyUnitCount++;
	}
	
	public void onEnemyKilled(int unitId) {
		enemyUnitCount--;
		if (type == LevelSettings.LevelType.DESTROY_ALL) {
			checkDeathmatchVictory();
		}
	}
	
	public void enemyCloningMachineDestroyed() {
		enemyMachineCount--;
		if (type == LevelSettings.LevelType.DESTROY_MACHINE && enemyMachineCount < 1) {
			Invoke ("win", 1.5f);
		} else if (type == LevelSettings.LevelType.HERO_RESCUE) {
			HeroCageController.instance.openCage();
			Invoke ("win", 3f);
		}
	}
}
