/*
 * Decides when a co-op mission is won, based on the level type read from the current level
 * settings. A deathmatch is won when the live enemy count drops below one, a boss fight on
 * bossKilled, and a destroy-machine level when the enemy cloning machine falls. win reports to the
 * co-op game controller with the mission time.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCoopVictoryConditions : MonoBehaviour {

	public static mCoopVictoryConditions instance;

	protected void MissionAwake() {
		instance = this;
		init ();
	}

	void RoundAwake() {
		// The enemy count starts from zero each round; spawns and deaths adjust it from there.
		enemyUnitCount = 0;
	}

	protected void init() {
		type = mCoopLevelsSettings.getCurrentLevelSettings ().type;
	}

	protected void win() {
		// The won flag makes every later call a no-op, so repeated triggers report the win only
		// once.
		if (won) {
			return;
		}
		won = true;
		((mCoopGameController)mGameController.instance).gameWon (mGameTimeController.instance.getCurrentMissionTime());
    }

	protected void checkDeathmatchVictory() {
		if (enemyUnitCount < 1) {
			// Each death that leaves the count below one schedules another delayed win, but the
			// won guard keeps the report single.
			Invoke ("win", 2f);
		}
	}

	public void enemyUnitSpawned() {
		enemyUnitCount++;
	}

	public void enemyUnitDied() {
		--enemyUnitCount;
		if (type == mCoopLevelSettings.LevelType.DEATHMATCH) {
			checkDeathmatchVictory ();
		}
	}

	public void bossKilled() {
		if (type == mCoopLevelSettings.LevelType.BOSS_FIGHT) {
			win ();
		}
	}

	public void enemyCloningMachineDestroyed() {
		if (type == mCoopLevelSettings.LevelType.DESTROY_MACHINE) {
			win ();
		}
	}

	private mCoopLevelSettings.LevelType type;

	private bool won;

	private int enemyUnitCount;

}
