/*
 * Base for per-mode game controllers, keeping one persistent instance across scene reloads. The
 * first controller to Awake becomes the instance, survives loads and receives MissionAwake once.
 * Every later Awake sends RoundAwake to that instance, and every Start sends RoundStart and then
 * destroys a duplicate, giving MissionAwake, RoundAwake, RoundStart in order.
 */
using UnityEngine;

public abstract class newGameController : MonoBehaviour {

	public static newGameController instance;

	public abstract void restartMission();
	public abstract void unitSelected (int unitId);
	public abstract void spawnUnit(int unitId);
	public abstract void startNextRound ();
	public abstract void playerDied();
	
	protected virtual void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			// Without DontRequireReceiver, a component on this object must define MissionAwake,
			// and likewise RoundStart.
			instance.gameObject.SendMessage("MissionAwake");
		}
		// Sent to the persistent instance, not to this newly loaded copy.
		instance.gameObject.SendMessage("RoundAwake", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Start () {
		instance.gameObject.SendMessage ("RoundStart");
		if (instance != this) {
			Destroy (gameObject);
		}
	}
	
	public virtual void exit() {
		Singleton<SceneTransitionManager>.Instance.goToScene(1);
		CancelMissionProgress ();
	}
	
	protected void CancelMissionProgress() {
		UiManager.optionsDisplayed = false;
		// Destroying the persistent object lets the next scene's controller pass the instance
		// check, since a destroyed object compares equal to null.
		Destroy (gameObject);
	}

	public virtual void cloneSpawned(GameObject clone) { }

	public virtual void gameWon() { }
}
