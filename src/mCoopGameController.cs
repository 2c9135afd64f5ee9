/*
 * Runs a two-player cooperative mission as a series of rounds over the network. The first load
 * plays a level preview and then reloads the scene. Later rounds freeze time until both players
 * pick a unit; then the host sends a start message and each side starts cloning. When both units
 * have died, the last allowed round loses the game, and any earlier round syncs both sides and
 * reloads for the next round. Win, loss and sync travel as one-letter behaviour messages, and
 * results go to GlobalCallbacksManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class mCoopGameController : mGameController {

	private const int BLUEPRINT_UNIT_ID = 69;

	private const char HOST_SYNCED = 'H';
	private const char CO_SYNCED = 'P';
	private const char GAME_LOST = 'F';
	private const char GAME_WON = 'W';

	private bool previewShown = false;

	public static new mCoopGameController getInstance() {
		return (mCoopGameController) mGameController.instance;
	}

	private void MissionAwake() {
		previewShown = false;
		gameConnection = new mCoopGameConnectionHandler ();
		ConnectionController.getInstance ().connectionHandler = GameConnection;
	} 

	private void RoundAwake() {
		currentRound++;
		// Before the preview, time must run because the preview camera moves by Time.deltaTime.
		// Later rounds stay frozen until startCloning sets the scale back to 1.
		if(previewShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	private void RoundStart() {
		// Per-round selection, death and sync flags are reset only once the preview has been
		// shown; before that the round just plays the preview.
		if(previewShown) {
			coPlayerSelectedUnit = false;
			playerSelectedUnit = false;

			localPlayerDead = false;
			remotePlayerDead = false;

			peerReadyForNextRound = false;
			hostReadyForNextRound = false;
            peerRestarted = false;
			calculateStarsCount ();
		} else {
			showPreview ();
		}
	}

	private void showPreview() {
		mUiManager.instance.setPreviewMode ();
		mLevelPreviewController.instance.showPreview (previewEnded);
	}

    public override void exit() {
        restartCallback();
        base.exit();
    }

	private void calculateStarsCount() {
		// The manager's clone count plus two is compared against the level thresholds from best to
		// worst. With thresholds 3/5/8 and a total of 4, the first test 3 ≥ 4 fails and 5 ≥ 4
		// gives two stars, shown as "4/5".
		int starCount, cloneCount = mCloningManager.instance.getCloneCount() + 2;
		int requiredClones;
		if (mCoopLevelsSettings.getCurrentLevelSettings().threeStarsCloneCount >= cloneCount) {
			starCount = 3;
			requiredClones = mCoopLevelsSettings.getCurrentLevelSettings().threeStarsCloneCount;
		} else if (mCoopLevelsSettings.getCurrentLevelSettings().twoStarsCloneCount >= cloneCount) {
			starCount = 2;
			requiredClones = mCoopLevelsSettings.getCurrentLevelSettings().twoStarsCloneCount;
		} else {
			starCount = 1;
			requiredClones = mCoopLevelsSettings.getCurrentLevelSettings().oneStarCloneCount;
		}
		CloneCountTextController.setCloneCount (cloneCount + "/" + requiredClones, starCount, false);
	}

	private void previewEnded() {
		// previewShown is set before the reload, so rounds that see it take the play path instead
		// of previewing again.
		previewShown = true;
		Singleton<SceneTransitionManager>.Instance.goToScene (MainSceneManager.getCurrentBuildIndex(), null);
	}

	override public void unitSelected(bool me, int unitId) {
		// Only the local player's selection is charged to this side's money. The remote selection
		// is just recorded.
		if (me) {
			playerSelectedUnit = true;
			playerUnit = unitId;
			deductUnitPrice(unitId);
		} else {
			coPlayerSelectedUnit = true;
			coPlayerUnit = unitId;
		}
		if (ConnectionController.getInstance ().isHost ()) {
			checkForStart ();
		}
	}

	private void deductUnitPrice(int unitId) {
		// Units with the blueprint id are priced from the current hero's blue price, not from the
		// co-op unit settings.
		if (unitId == BLUEPRINT_UNIT_ID) {
			MoneyManager.instance.setMoney (MoneyManager.instance.getMoney () - Singleton<mUserProgressManager>.Instance.getHeroProgress ().getCurrentHero ().getBluePrice ());
		} else {
			MoneyManager.instance.setMoney (MoneyManager.instance.getMoney () - mCoopUnitsSettings.getUnit (unitId).unit.Price);
		}
	}

	public void gameWon(float time) {
		// Only the authority sends the result; the GAME_WON branch of receiveNetworkMessage does
		// the panel and reporting work.
		if (hasAuthority ()) {
			sendNetworkBehaviourMessage (
				getBehaviourMessageBuilder (GAME_WON)
				.addFloats (new float[] { time }),
				true, true);
		}
	}

	public void gameLost(string reason) {
		if (hasAuthority ()) {
			sendNetworkBehaviourMessage (
				getBehaviourMessageBuilder (GAME_LOST)
				.addStrings (new string[] { reason }),
				true, true);
		}
	}

	private void checkForStart() {
		// Both selection flags must be set, and RoundStart clears them each round, so every round
		// needs a fresh pair of picks.
		if (playerSelectedUnit && coPlayerSelectedUnit) {
			GameConnection.sendRunnableMessage (new mRunnableMessageCoopCloningStart (), true);
		}
	}

	public void startCloning() {
		Time.timeScale = 1;
		mUiManager.instance.setPlayMode ();
		if (ConnectionController.getInstance ().isHost ()) {
			// The host passes both players' unit ids; the peer passes only the clone count.
			mSpawnMachineManager.instance.startCloning (playerUnit, coPlayerUnit, mCloningManager.instance.getCloneCount());
		} else {
			mSpawnMachineManager.instance.startCloning (mCloningManager.instance.getCloneCount());
		}
	}

	override public void spawnUnit(int unitId, bool host) {
		// host == isHost() is true when the spawning side is this machine. For example, on the
		// peer a spawn with host false gives local true.
		if (unitId == BLUEPRINT_UNIT_ID) {
			spawnHeroUnit (host == ConnectionController.getInstance ().isHost ());
		} else {
			mCoopUnitsSettings.getUnit (unitId).unit.spawn (mSpawnMachineManager.instance.getSpawnPlace (),
				host == ConnectionController.getInstance ().isHost ());
		}
	}

	private void spawnHeroUnit(bool local) {
		Hero hero;
		if(local) {
			hero = Singleton<mUserProgressManager>.Instance.getHeroProgress ().getCurrentHero ();
		} else {
			hero = ConnectionController.getInstance ().getCoplayer ().getHero ();
		}
		hero.getHeroType ().coopSpawn (mSpawnMachineManager.instance.getSpawnPlace (),
			hero, local);
	}

	override public void localPlayerDied() {
		localPlayerDead = true;
		if (!isLastRound ()) {
			// On every round but the last, this player's recording for the round is sent to the
			// other side.
			GameConnection.sendRunnableMessage (
				new mRunnableMessageUnitRecording (mCloningManager.instance.getCurrentRecording (ConnectionController.getInstance ().isHost ()),
					ConnectionController.getInstance ().isHost ()), false);
		}
		// While the remote unit lives, the camera follows it; otherwise this was the second death
		// and the round ends.
		if (!remotePlayerDead) {
			CameraController.instance.setSmoothFollowTarget (remotePlayerUnit.transform);
		} else {
			bothPlayersDead ();
		}
	}

	override public void remotePlayerDied() {
		remotePlayerDead = true;
		if (localPlayerDead) {
			bothPlayersDead ();
		}
	}

	private void bothPlayersDead() {
		// The last round turns the double death into a loss; any earlier round pauses for sync
		// before the next round.
		if (isLastRound ()) {
			gameLost ("You have used all of the clones!");
		} else {
			showSync ();
		}
	}

	private bool isLastRound() {
		// For example, with oneStarCloneCount 6 and a clone count of 4, 4 + 2 ≥ 6 makes this the
		// last round.
		if (mCloningManager.instance.getCloneCount() + 2 >= mCoopLevelsSettings.getCurrentLevelSettings().oneStarCloneCount) {
			return true;
		}
		return false;
	}

	public void restart() {
		// The restart message is sent only when the restart began here, so a restart received from
		// the peer is not echoed back.
		if (!peerRestarted) {
            GameConnection.sendRunnableMessage(new mCoopGameRestartedRunnableMessage(), false);
		}
		restartCallback (false);
        Singleton<SceneTransitionManager>.Instance.goToScene(MainSceneManager.getCurrentBuildIndex(), null);
		clearGameState();
    }

	public void otherPlayerRestarted() {
		Time.timeScale = 0;
		// Time freezes while the restarting panel is shown.
		peerRestarted = true;
		restartCallback (false);
		mUiManager.instance.showRestartingPanel ();
    }

	private void restartCallback(bool lost = false) {
		// A failed attempt is reported only from round three on, or when lost is true. The list
		// gets both players' current unit ids appended to the clones used.
		if (currentRound >= 3 || lost) {
			List<int> clonesUsed = mCloningManager.instance.getClonesUsed ();
			clonesUsed.Add (playerUnit);
			clonesUsed.Add (coPlayerUnit);
			Singleton<GlobalCallbacksManager>.Instance.coopGameFailed (
				MainSceneManager.getCurrentBuildIndex(), clonesUsed, mGameTimeController.instance.getCurrentMissionTime ());
		}
	}

	private void showSync() {
        Time.timeScale = 0;
        mUiManager.instance.showSynchronizingPanel ();
	}

	public void coplayerDiedAndSynced() {
		// The host sends CO_SYNCED and the peer HOST_SYNCED. receiveNetworkMessage sets the
		// matching ready flag, and the next round starts only once both flags are true.
		if (ConnectionController.getInstance ().isHost ()) {
			sendNetworkBehaviourMessage (
				getBehaviourMessageBuilder (CO_SYNCED)
				, true, true);
		} else {
			sendNetworkBehaviourMessage (
				getBehaviourMessageBuilder (HOST_SYNCED)
				, true, true);
		}
	}

	private void startNextRound() {
		Time.timeScale = 0;

		// If the peer has restarted, the restart path already reloads the scene, so this skips
		// preparing and reloading again.
		if (!peerRestarted) {
			mCloningManager.instance.prepareForNextRound ();
			Singleton<SceneTransitionManager>.Instance.goToScene (MainSceneManager.getCurrentBuildIndex(), null);
		}
	}

    override public void setRemotePlayerUnit(GameObject unit) {
        remotePlayerUnit = unit;
    }

	override protected void receiveNetworkMessage(mNetworkBehaviourMessage message) {
		switch (message.getCategory ()) {
		case HOST_SYNCED:
			hostReadyForNextRound = true;
			if (hostReadyForNextRound && peerReadyForNextRound) {
				startNextRound ();
			}
			break;
		case CO_SYNCED:
			peerReadyForNextRound = true;
			if (hostReadyForNextRound && peerReadyForNextRound) {
				startNextRound ();
			}
			break;
		case GAME_LOST:
			// On a loss, the failure panel shows the reason string, the attempt is reported with
			// lost set to true, and time freezes.
			mUiManager.instance.showMissionFailedPanel (message.getNextString ());
			restartCallback (true);
			Time.timeScale = 0;
			break;
		case GAME_WON:
			Time.timeScale = 0;
            // The completion panel uses the same clone-count-plus-two total as
            // calculateStarsCount, and the report lists the clones used plus both current units.
            mUiManager.instance.showMissionCompletedPanel(message.getNextFloat(),
                    mCloningManager.instance.getCloneCount() + 2);
			List<int> clonesUsed = mCloningManager.instance.getClonesUsed ();
			clonesUsed.Add (playerUnit);
			clonesUsed.Add (coPlayerUnit);
			Singleton<GlobalCallbacksManager>.Instance.coopGameCompleted (
				MainSceneManager.getCurrentBuildIndex(), clonesUsed, mGameTimeController.instance.getCurrentMissionTime ());
			break;
		}
	}

	public bool isPreviewShown() {
		return previewShown;
	}
		

	/// <summary>
	/// Selection, sync, death and restart flags are cleared in RoundStart once the preview has been
	/// shown.
	/// </summary>
	private bool coPlayerSelectedUnit = false;
	private bool playerSelectedUnit = false;

	private bool hostReadyForNextRound = false;
	private bool peerReadyForNextRound = false;

	/// <summary>
	/// Both unit ids default to 1 until a selection arrives.
	/// </summary>
	private int coPlayerUnit = 1;
	private int playerUnit = 1;

	private bool remotePlayerDead = false, localPlayerDead = false;
	private bool peerRestarted = false;

    private int currentRound = 0;

    private GameObject remotePlayerUnit;
}
