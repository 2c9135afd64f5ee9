/*
 * Persistent singleton controller that survives scene loads and drives mission and round events
 * through SendMessage on its own GameObject.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class mGameController : mNetworkBehaviour{

	public static mGameController instance;

	protected mGameConnectionHandler gameConnection;

	protected override void Awake (){
		base.Awake ();

		// A later copy, created when a scene loads again, only triggers RoundAwake on the existing
		// instance. Its Start then sends RoundStart and destroys the copy.
		if (instance != null){
			instance.gameObject.SendMessage("RoundAwake");

		}else if(instance == null){
			instance = this;
			DontDestroyOnLoad(this.gameObject);

			instance.gameObject.SendMessage("MissionAwake");
			instance.gameObject.SendMessage("RoundAwake");
		}
	}

	public virtual void Start(){
		instance.gameObject.SendMessage("RoundStart");

		if (instance != this){
			Destroy(this.gameObject);
		}
	}

	public virtual void exit(){
		ConnectionController.getInstance().LeaveRoomAndCancelMatchmaking();

		Singleton<SceneTransitionManager>.Instance.goToScene(5, null);

		clearGameState();
	}

	/// <summary>
	/// Resets static networking and cloning state, so network ids restart from 1 in the next game,
	/// then destroys the controller and leaves time paused.
	/// </summary>
	protected void clearGameState(){
		mUiManager.optionsDisplayed = false;

		mNetworkBehaviour.clearState();
		mCloningManager.clearCloningState();

		Destroy(gameObject);

		Time.timeScale = 0;
	}

	public virtual void otherPlayerDisconnected(){
		mUiManager.instance.showDisconnectedPanel();
		// The pause is skipped in build index 5, the same scene index that exit loads.
		if (MainSceneManager.getCurrentBuildIndex() != 5){
			Time.timeScale = 0;
		}
	}

	public mGameConnectionHandler GameConnection{
		get{
			return gameConnection;
		}
	}

	public virtual void setRemotePlayerUnit(GameObject unit) { }
	public abstract void unitSelected (bool me, int unitId);

	public abstract void spawnUnit (int unitId, bool host);
    public abstract void localPlayerDied();
    public abstract void remotePlayerDied();
}
