/*
 * Boss stage that enables attacking, chasing and target seeking for duration seconds of round
 * time. When the time is up it disables them, clears the target and resets the running and
 * shooting animations. The authority broadcasts its computed end time in an 'E' message, and
 * receivers adopt that time in place of their own.
 */
using UnityEngine;

public class mGiantFreeStageController : mBossStageController
{
	[SerializeField]
	mEnemyMeeleeManager attack;
	[SerializeField]
	mEnemyUnitChasing chasing;
	[SerializeField]
	mEnemyTargetSeeker targetSeeker;
	[SerializeField]
	float duration = 25;
	float endTime;

	public override void startStage()
	{
		this.enabled = true;
		attack.enabled = true;
		chasing.enabled = true;
		targetSeeker.enabled = true;

		endTime = mGameTimeController.instance.getCurrentRoundTime() + duration; 
		if (hasAuthority())
		{
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('E').addFloats(endTime), true, false);
		
		}
	}

	/// <summary>
	/// Runs only while this component is enabled, which startStage and stopStage toggle.
	/// </summary>
	protected void FixedUpdate()
	{
		if (mGameTimeController.instance.getCurrentRoundTime() >= endTime)
		{
			stopStage();
		}
	}

	protected override void stopStage()
	{
		this.enabled = false;
		attack.enabled = false;
		chasing.enabled = false;
		targetSeeker.enabled = false;
		targetSeeker.setCurrentTarget(null);
		animator.SetBool("running", false);
		animator.SetBool("shooting", false);
		base.stopStage();
	}

	protected override void receiveNetworkMessage (mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
			case 'E':
				endTime = message.getNextFloat();
				break;
		}
	}
}
