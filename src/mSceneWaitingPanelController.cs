/*
 * After a scene loads, pauses the game and blocks incoming behaviour messages until both players
 * report loaded. Each side sends a loaded message with its host flag. Once both flags are set, a
 * both-loaded message hides the panel and restores the time scale.
 */
using UnityEngine;

public class mSceneWaitingPanelController : MonoBehaviour {

	/// <summary>
	/// The nested messages reach the panel through this static, which is set by the most recent
	/// Awake.
	/// </summary>
	protected static mSceneWaitingPanelController instance;

	bool hostLoaded;
	bool peerLoaded;

	float preTimeScale;
	bool hidden;

	protected virtual void Awake (){
		instance = this;
	}

	protected void Start(){
		preTimeScale = Time.timeScale;
		Time.timeScale = 0;
		mGameController.instance.GameConnection.setBehaviourMessagesEnabled(false);
		mGameController.instance.GameConnection.sendRunnableMessage(new mSceneLoadedRunnableMessage(ConnectionController.getInstance().isHost()),true);
	}

	protected void playerLoadedScene(bool host){
		if (host){
			hostLoaded = true;
		}else{
			peerLoaded = true;
		}

		if (hostLoaded && peerLoaded){
			mGameController.instance.GameConnection.sendRunnableMessage(new mSceneBothLoadedRunnableMessage(),true);
		}
	}

	protected void hidePanel (){
		// Stops a second both-loaded message from restoring the state twice.
		if (hidden) return;
		mGameController.instance.GameConnection.setBehaviourMessagesEnabled(true);
		hostLoaded = false;
		peerLoaded = false;
		hidden = true;
		Time.timeScale = preTimeScale;
		gameObject.SetActive(false);
	}

	[System.Serializable]
	protected class mSceneLoadedRunnableMessage : mNetworkRunnableMessage{

		bool host;

		internal mSceneLoadedRunnableMessage(bool host){
			this.host = host;
		}

		public override void runMessage(){
			instance.playerLoadedScene(host);
		}
	}

	[System.Serializable]
	protected class mSceneBothLoadedRunnableMessage : mNetworkRunnableMessage{

		internal mSceneBothLoadedRunnableMessage(){

		}

		public override void runMessage(){
			instance.hidePanel();
		}
	}
}
