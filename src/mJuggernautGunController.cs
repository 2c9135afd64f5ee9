/*
 * Animates a juggernaut's second gun. With no target it sweeps its local z rotation between
 * minRotation and maxRotation; while a target-layer collider stays in its trigger, it stops and
 * plays the shooting animation. A target expires half a second after the last contact. The owner
 * publishes the angle through a synchronized value, sending 'U' or 'D', and records it for clones.
 * Other peers apply the received angle but change sweep direction only after two mismatches in a
 * row.
 */
using UnityEngine;

public class mJuggernautGunController : mNetworkBehaviour
{

	// Private fields

	[SerializeField]
	private float minRotation;
	[SerializeField]
	private float maxRotation;
	[SerializeField]
	private float rotationSpeed;
	[SerializeField]
	private Animator animator;

	[SerializeField]
	int[] targetLayers;

	private bool goingUp = true;
	private bool hasTarget;
	private const float TARGET_TIMEOUT = 0.5f;
	private float lastTargetedTime;

	private mSynchronizedValue<float> gunRotation;
	private bool shooting;
	private int directionDifferenceCount = 0;

	[SerializeField]
	private mJuggernautRecorder recorder;



	protected override void Awake()
	{
		base.Awake();
		gunRotation = new mSynchronizedValue<float>(transform.rotation.eulerAngles.z, this, sendRotationUpdate, 0.5f, 2, false);
	}

	// Methods

	private void FixedUpdate()
	{
		if (hasTarget)
			checkShooting();
		else if (goingUp)
			moveUp();
		else
			moveDown();
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (isTarget(other))
		{
			// Reset on every physics step the collider stays, so checkShooting measures the time
			// since the last contact.
			lastTargetedTime = 0;
			hasTarget = true;
		}
	}



	private bool isTarget(Collider2D target)
	{
		foreach (int targetLayer in targetLayers)
			if (targetLayer == target.gameObject.layer)
				return true;
		return false;
	}



	private void checkShooting()
	{
		lastTargetedTime += Time.fixedDeltaTime;
		// After more than 0.5 s without contact, the gun drops its target and resumes sweeping in
		// its last direction.
		if (lastTargetedTime > TARGET_TIMEOUT)
		{
			shooting = false;
			animator.SetBool("shooting2", shooting);
			hasTarget = false;
			if (hasAuthority() && recorder != null)
			{
				recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTINGTWO, shooting);
			}
		}
		else if (!shooting)
		{
			shooting = true;
			animator.SetBool("shooting2", shooting);
			if (hasAuthority() && recorder != null)
			{
				recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTINGTWO, shooting);
			}
		}
	}



	private void moveUp()
	{
		if (getRotation() > maxRotation)
		{
			goingUp = false;
			return;
		}
		// Moves by rotationSpeed degrees per second.
		setGunRotation(transform.localEulerAngles.z + Time.fixedDeltaTime * rotationSpeed);
	}



	private void moveDown()
	{
		if (getRotation() < minRotation)
		{
			goingUp = true;
			return;
		}
		setGunRotation(transform.localEulerAngles.z - Time.fixedDeltaTime * rotationSpeed);
	}



	private void setGunRotation(float rotation)
	{
		transform.localRotation = Quaternion.Euler(0, 0, rotation);
		if (hasAuthority())
		{
			gunRotation.setValue(rotation);
			if (recorder != null)
				recorder.recordJuggernautGunRotation(rotation);
		}
	}



	private float getRotation()
	{
		// Maps Unity's 0 to 360 angle into the range -180 to 180 so that limits below zero work;
		// for example, 350 becomes -10.
		if (transform.localEulerAngles.z < 180)
			return transform.localEulerAngles.z;
		return transform.localEulerAngles.z - 360;
	}



	private void sendRotationUpdate()
	{
		if (goingUp)
		{
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('U').addFloats(transform.localEulerAngles.z));
		}
		else
		{
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('D').addFloats(transform.localEulerAngles.z));
		}
	}



	private void receiveRotationUdate(float rotation, bool goingUp)
	{
		if (this.goingUp != goingUp)
		{
			directionDifferenceCount++;
			// A single mismatching message leaves the direction as it is; a second mismatch in a
			// row switches it and resets the count.
			if (directionDifferenceCount > 1)
			{
				directionDifferenceCount = 0;
				this.goingUp = goingUp;
			}
		}
		else
			directionDifferenceCount = 0;
		transform.localRotation = Quaternion.Euler(0, 0, rotation);
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
		case 'U':
			receiveRotationUdate(message.getNextFloat(), true);
			break;
		case 'D':
			receiveRotationUdate(message.getNextFloat(), false);
			break;
		}
	}

}
