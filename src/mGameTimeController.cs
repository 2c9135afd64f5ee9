/*
 * Keeps a round timer that advances only while the coop preview is shown. The authority peer sends
 * its value unreliably and the other peer eases toward it. A static sum of finished rounds gives
 * the mission time.
 */
using UnityEngine;

public class mGameTimeController : mNetworkBehaviour{

	public static mGameTimeController instance;

	mSynchronizedValue<float> gameTime;

	static float wholeGameTime;

	void MissionAwake (){
		wholeGameTime = 0;

		if (hasAuthority()){
			gameTime = new mSynchronizedValue<float>(0,this,synchronizeTime,.12f,1.2f,false);
		}else{
			gameTime = new mSynchronizedValue<float>(0,this,null,.5f,2,true);
		}

        resetRoundTime();
		instance = this;
	}

	void resetRoundTime(){
		if (hasAuthority()){
			gameTime.setValue(0);
		}else{
			gameTime.updateValue(0);
		}
	}
	void RoundStart (){
        // Adds the ending round's time before the reset, but only while the preview is shown.
        if (mCoopGameController.getInstance().isPreviewShown())
            wholeGameTime += getCurrentRoundTime();

        resetRoundTime();
	}

	void synchronizeTime(){
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('T').addFloats(gameTime.getValue()),false,false);
	}

	void FixedUpdate (){
        if (mCoopGameController.getInstance().isPreviewShown())
		    gameTime.updateValue (gameTime.getValue () + Time.fixedDeltaTime);
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message){
		switch (message.getCategory()){
		case 'T':
			// Moves 10% of the way toward the received time on each message: a local 10.0 and a
			// received 11.0 give 10.1.
			gameTime.updateValue(Mathf.Lerp(gameTime.getValue(),message.getNextFloat(),.1f));
			break;
		}
	}

	public float getCurrentRoundTime(){
		return gameTime.getValue ();
	}

	public float getCurrentMissionTime(){
		return wholeGameTime + getCurrentRoundTime ();
	}
}
