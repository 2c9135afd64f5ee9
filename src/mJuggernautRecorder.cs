/*
 * Records the juggernaut gun angle with the current round time into the cloning manager, flagged
 * by whether this peer is the host.
 */
using UnityEngine;

public class mJuggernautRecorder : mUnitRecorder {

	// Methods

	public void recordJuggernautGunRotation(float rotation)
	{
		mCloningManager.instance.addRecordToCurrent(new JuggernautGunRotationRecord(mGameTimeController.instance.getCurrentRoundTime(), rotation), ConnectionController.getInstance().isHost());
	}
}
