/*
 * Runs single-player levels, where each round reloads the same scene and the persistent controller
 * counts rounds. The first round shows a level preview unless the level disables it; the preview's
 * end sets previewShown and reloads. Later rounds point the camera at the spawn place, pause time
 * and show the clone count against the star thresholds until a unit is picked. Picking a unit
 * charges its price and starts cloning. Deaths either end the mission when clones run out or show
 * the death dialog. Wins and reported failures go to GlobalCallbacksManager with the used clones
 * plus the player's unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleplayerGameController : newGameController
{
	private bool playerSelectedUnit = false;
	private bool playerDead = false;
	/// <summary>
	/// Persists across reloads, which is what stops the preview from repeating.
	/// </summary>
	private bool previewShown = false;
	
	private int playerUnit = 1;
	private int currentRound = 0;
	
	public static SingleplayerGameController getInstance()
	{
		return (SingleplayerGameController) instance;
	}
	
	public void MissionAwake() {
		if (LevelsSettings.getCurrentLevelSettings().noPreviewOrCinematics) {
			// Skipping the preview counts as its round, so the first playable round is still round
			// 2 and the started callback fires there.
			currentRound++;
			previewShown = true;
		}
	}

	public void RoundAwake() {
		currentRound++;
		// RoundAwake runs after MissionAwake, so with a preview the preview is round 1 and the
		// first playable reload is round 2.
		if (currentRound == 2) {
			Singleton<GlobalCallbacksManager>.Instance.singleplayerGameStarted (MainSceneManager.getCurrentBuildIndex());
		}
	}
	
	public void RoundStart () {
		if (previewShown == false) {
			startPreview ();
		} else {
			CameraController.instance.setFollowTarget(SpawnMachineController.instance.getSpawnPlace ());
			Time.timeScale = 0;
			// Time stays frozen until a unit is chosen; startCloning sets it back to 1.
			calculateStarsCount();
		}
	}
	
	private void startPreview()
	{
		Time.timeScale = 1;
		UiManager.getInstance().setPreviewMode();
		if (LevelsSettings.getCurrentLevelSettings().hasCinematics == false)
		{
			LevelPreviewController.instance.showPreview(previewEnded);
		}
	}

	private void calculateStarsCount() {
		// Plus one counts the unit the player is about to field. With thresholds 3/5/8, a clone
		// count of 3 gives 4 used and shows "4/5" with 2 stars.
		int clonesUsed = CloningManager.instance.getCloneCount() + 1;
		if (LevelsSettings.getCurrentLevelSettings().singleStarLevel) {
			CloneCountTextController.setCloneCount(clonesUsed + "/" + LevelsSettings.getCurrentLevelSettings().oneStarCloneCount, 1, true);
			return;	
		}
		int stars;
		int maxCounter;
		if (LevelsSettings.getCurrentLevelSettings().threeStarsCloneCount >= clonesUsed) {
			stars = 3;
			maxCounter = LevelsSettings.getCurrentLevelSettings().threeStarsCloneCount;
		} else if (LevelsSettings.getCurrentLevelSettings().twoStarsCloneCount >= clonesUsed) {
			stars = 2;
			maxCounter = LevelsSettings.getCurrentLevelSettings().twoStarsCloneCount;			
		} else {
			stars = 1;
			maxCounter = LevelsSettings.getCurrentLevelSettings().oneStarCloneCount;
		}
		CloneCountTextController.setCloneCount(clonesUsed + "/" + maxCounter, stars, false);
	}
	
	public void previewEnded() {
		previewShown = true;
		Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
	}
	
	public bool isPreviewShown() {
		return previewShown;
	}
	
	public override void unitSelected (int unitId) {
		// Id 69 takes the hero path and is charged the hero's price instead of a unit price.
		if (unitId == 69) {
			heroSelected();
		} else {
			MoneyManager.instance.setMoney(MoneyManager.instance.getMoney() - UnitsSettings.getUnit (unitId).unit.Price);
		}
		playerSelectedUnit = true;
		playerUnit = unitId;

		startCloning();
	}

	private void heroSelected() {
		Hero hero = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero();
		MoneyManager.instance.setMoney(MoneyManager.instance.getMoney() - hero.getBluePrice());
		Singleton<GlobalCallbacksManager>.Instance.heroSpawned(hero);
	}

	
	public override void gameWon() {
		// Set before anything else so later exit or restart calls skip failure reporting.
		alreadyWon = true;
		Time.timeScale = 0f;
		UiManager.getInstance().showMissionCompletedPanel (GameTimeController.instance.getCurrentMissionTime(), CloningManager.instance.getCloneCount() + 1);
		List<int> clonesUsed = CloningManager.instance.getClonesUsed ();
		clonesUsed.Add (playerUnit);
		Singleton<GlobalCallbacksManager>.Instance.singleplayerGameCompleted (MainSceneManager.getCurrentBuildIndex(), clonesUsed, GameTimeController.instance.getCurrentMissionTime());
	}
	
	public void gameLost(string reason) {
		UiManager.getInstance().showMissionFailedPanel(reason);
		missionFailed (true);
		Time.timeScale = 0;
	}
	
	public void startCloning() {
		Time.timeScale = 1;
		UiManager.getInstance().setPlayMode();
		SpawnMachineController.instance.startCloning(playerUnit, CloningManager.instance.getCloneCount());
	}
	
	public int getCurrentRound() {
		return currentRound;
	}
	
	public override void spawnUnit(int unitId) {
		if (unitId == 69) {
			Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType().spawn(SpawnMachineController.instance.getSpawnPlace());
		} else {
			UnitsSettings.getUnit(unitId).unit.spawn(SpawnMachineController.instance.getSpawnPlace());
		}
	}
	
	public override void playerDied() {
		Time.timeScale = 0;
		// The mission is lost on this death when no further round would fit.
		if (isLastRound())
		{
			gameLost("You have used all of your clones!");
		}
		else
		{
			UiManager.getInstance().showDeathDialog();
		}
	}

	private bool alreadyWon = false;
	
	private bool isLastRound() {
		// With oneStarCloneCount 5, a clone count of 3 already gives 3 + 2 >= 5, so it counts as
		// the last round.
		if (CloningManager.instance.getCloneCount() + 2 >= LevelsSettings.getCurrentLevelSettings().oneStarCloneCount) { 
			return true;
		}
		return false;
	}
	
	public override void restartMission() {
		missionFailed (false);
		Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
		CancelMissionProgress();
	}

	public override void exit () {
		missionFailed (false);
		base.exit ();
	}
	
	private void missionFailed(bool lost = false) {
		// Exits and restarts before round 3 go unreported; a real loss is always reported unless
		// the mission was already won.
		if (currentRound < 3 && lost == false) {
			return;
		}
		if (alreadyWon) {
			return;
		}
		List<int> clonesUsed = CloningManager.instance.getClonesUsed ();
		clonesUsed.Add (playerUnit);
		Singleton<GlobalCallbacksManager>.Instance.singleplayerGameFailed (MainSceneManager.getCurrentBuildIndex(), clonesUsed, GameTimeController.instance.getCurrentMissionTime());
	}
	
	public override void startNextRound() {
		Time.timeScale = 0;
		// The clone manager only advances when the scene change was accepted.
		if (Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex()))
			CloningManager.instance.prepareForNextRound();
	}
}
