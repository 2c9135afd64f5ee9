/*
 * Drives the prologue level. On mission awake it freezes time and shows the story cards. When
 * those close, it unfreezes time and runs an intro that starts a machine, pans the camera left to
 * leftBound and reports two enemy kills to VictoryConditions. The controller persists across
 * reloads, so later rounds see cinematicsShown set, start cloning and jump the camera. The first
 * and second unit spawns each trigger a set of gameplay tip cards that mute audio and freeze time
 * until they close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrologGameController : newGameController {

	[SerializeField]
	private CardTipController[] storyTipCards;
	[SerializeField]
	private CardTipController[] gameplayTipCards;
	[SerializeField]
	private CardTipController[] gameplayTip2Cards;
	[SerializeField]
	private float leftBound;

	/// <summary>
	/// Survives scene reloads with the persistent controller and marks rounds after the intro.
	/// </summary>
	private bool cinematicsShown = false;
	private bool gameplayTipsShown = false;
	private bool gameplayTips2Shown = false;

	private const float maxSpeed = 30f;
	private float currentSpeed = 0f;

	public static PrologGameController getInstance() {
		return (PrologGameController) instance;
	}

	private void MissionAwake() {
		Time.timeScale = 0f;
		CardTipsController.showTips (storyTipCards, () =>
		                             {
			PrologObjectsController.instance.disableObjects(false);
			Time.timeScale = 1f;
			StartCoroutine(introCinematicRoutine());
		} );
	}

	private void RoundStart() {
		UnitsSettings.getUnit (1);
		if (cinematicsShown) {
			PrologObjectsController.instance.disableObjects(true);
			startCloning ();
			CameraController.instance.setRightBound(52);
			
			// Jumps the camera 999 units left at once instead of replaying the pan.
			moveCamera(-999);
		}
	}

	public void startCloning () {
		GameTimeController.instance.RoundStart();
		SpawnMachineController.instance.startCloning(1, CloningManager.instance.getCloneCount());
	}

	public override void playerDied() {
		startNextRound();
	}

	public override void restartMission() {
		Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
		// Destroying the persistent controller lets the reloaded scene's controller become the new
		// instance.
		CancelMissionProgress();
	}

	public override void gameWon() {
		Time.timeScale = 0f;
		// Clone count plus one is passed as the number of clones used.
		PrologUiManager.getInstance().completed (GameTimeController.instance.getCurrentMissionTime(), CloningManager.instance.getCloneCount() + 1);
	}

	public void pauseGame() {
		Time.timeScale = 0f;
	}

	public void resumeGame() {
		Time.timeScale = 1f;
	}
	
	public override void spawnUnit(int unitId) {
		UnitsSettings.getUnit(unitId).unit.spawn(SpawnMachineController.instance.getSpawnPlace());
		// Delayed by 0.5s so the spawned unit appears before time is frozen. Only one tip set is
		// queued per spawn.
		if (!gameplayTipsShown) {
			Invoke("showGameplayTips", 0.5f);
		} else if (!gameplayTips2Shown) {
			Invoke ("showGameplayTips2", 0.5f);
		}
	}

	private void showGameplayTips() {
		gameplayTipsShown = true;
		var prevolume = AudioListener.volume;
		AudioListener.volume = 0f;
		// Saves the time scale and volume so the card callback restores exactly what was active
		// before.
		var preTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		CardTipsController.showTips (gameplayTipCards, () =>
		                             {
			PrologObjectsController.instance.disableObjects(true);
			Time.timeScale = preTimeScale;
			AudioListener.volume = prevolume;
		} );
	}

	private void showGameplayTips2() {
		gameplayTips2Shown = true;
		var prevolume = AudioListener.volume;
		AudioListener.volume = 0f;
		var preTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		CardTipsController.showTips (gameplayTip2Cards, () =>
		                             {
			PrologObjectsController.instance.disableObjects(true);
			Time.timeScale = preTimeScale;
			AudioListener.volume = prevolume;
		} );
	}
	
	public override void startNextRound() {
		CloningManager.instance.prepareForNextRound();
		Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex());
	}
	
	public override void unitSelected (int unitId) {
	}

	private IEnumerator introCinematicRoutine() {
		cinematicsShown = true;
		yield return new WaitForSecondsRealtime(0.1f);
		FredericoPrologController.instance.startMachine();
		yield return new WaitForSecondsRealtime(4.5f);
		yield return transitToLeftRoutine ();
		// Two kill reports drive VictoryConditions' enemy count toward its win check.
		VictoryConditions.instance.onEnemyKilled(1);
		VictoryConditions.instance.onEnemyKilled(1);
	}

	private IEnumerator transitToLeftRoutine() {
		// Aspect ratio times the orthographic size is half the view width. Stopping at leftBound +
		// offset puts the view's left edge on leftBound.
		float widToHeight = (float) Screen.width / Screen.height;
		float offset = widToHeight * CameraController.instance.gameObject.GetComponent<Camera>().orthographicSize;
		while (CameraController.instance.gameObject.transform.position.x > leftBound + offset) {
			if (currentSpeed < maxSpeed) {
				// Speed grows by 6 units/s each second and stops growing at about maxSpeed.
				currentSpeed += Time.deltaTime * 6f;
			}
			var distanceToTarget = CameraController.instance.gameObject.transform.position.x - (leftBound + offset);
			if (distanceToTarget < 20) {
				// Within 20 units the speed scales down with distance, plus 0.2 units/s so the
				// camera still arrives. At distance 10 and speed 30 it moves at 15.2 units/s.
				moveCamera((- currentSpeed * (distanceToTarget / 20) - 0.2f) * Time.deltaTime);
			} else {
				moveCamera(- currentSpeed * Time.deltaTime);
			}
			yield return null;
		}
	}

	private void moveCamera(float deltaX) {
		CameraController.instance.gameObject.transform.position = new Vector3(CameraController.instance.gameObject.transform.position.x + deltaX,
		                                                                      CameraController.instance.gameObject.transform.position.y,
		                                                                      CameraController.instance.gameObject.transform.position.z);
	}
}
