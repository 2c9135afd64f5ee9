/*
 * Keeps an object's position, and optionally its facing, in step across the network. The side with
 * authority sends x and y at refreshRate messages per second, tagged 'P', or 'R'/'L' for facing
 * right or left. Receivers move part of the way toward each reported position and jump straight to
 * it only after repeated far-off reports. Dying stops sending and disables the component.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[DisallowMultipleComponent]
public class mNetworkTransformSynchronizer : mNetworkBehaviour, Dieable
{
	private int currentSnapUpdatesX = 0;
	private int currentSnapUpdatesY = 0;

	[SerializeField]
	private int snapUpdates = 4;
	[SerializeField]
	private float lerpCoeficent = 0.3f;
	[Range(0.1f, 100f)]
	[SerializeField]
	private float snapDistance = 1f;

	[SerializeField]
	[Range(1, 20)]
	private int refreshRate;
	[SerializeField]
	private bool synchronizeUnitRotator;

	private UnitRotator rotator;

	private Vector3 positionVector3Holder = new Vector3(0, 0, 0);

	private float lastUpdate;

	private bool synchronize = true;

	private const int ROTATOR_SNAP_COUNT = 2;
	private int currentRotatorSnapCount = 0;

	protected override void Awake()
	{
		base.Awake();
		this.rotator = GetComponent<UnitRotator>();
		// The first send is held back three extra refresh periods: at refreshRate 10 it comes 0.4
		// s after Awake.
		this.lastUpdate = Time.fixedTime + getRefreshTime() * 3;
	}

	void FixedUpdate()
	{
		if (hasAuthority() && synchronize && lastUpdate + getRefreshTime() < Time.fixedTime)
		{
			lastUpdate = Time.fixedTime;
			if(synchronizeUnitRotator)
			{
				refreshPositionAndRotator();
			}
			else
			{
				refreshPosition();
			}
		}

	}

	private float getRefreshTime()
	{
		// A rate of 4 gives one message every 0.25 s.
		return 1f / this.refreshRate;
	}

	private void refreshPosition()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('P').addFloats(transform.position.x, transform.position.y));
	}

	private void refreshPositionAndRotator()
	{
		if (rotator.isFacingRight ())
		{
			sendNetworkBehaviourMessage (getBehaviourMessageBuilder ('R').addFloats (transform.position.x, transform.position.y));
		}
		else
		{
			sendNetworkBehaviourMessage (getBehaviourMessageBuilder ('L').addFloats (transform.position.x, transform.position.y));
		}
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
	    switch (message.getCategory())
	    {
	    case 'P':
	       	setPosition(message);
	        break;
		case 'L':
			setRotator(false);
			setPosition(message);
	        break;
		case 'R':
			setRotator(true);
			setPosition(message);
	        break;
	    }
	}

	/// <summary>
	/// Facing flips only after ROTATOR_SNAP_COUNT (2) messages in a row disagree with the current
	/// facing. One agreeing message resets the count.
	/// </summary>
	private void setRotator(bool right)
	{
		if (rotator.isFacingRight () != right)
		{
			currentRotatorSnapCount++;
			if (currentRotatorSnapCount >= ROTATOR_SNAP_COUNT)
			{
				rotator.setFacingRight (right);
				currentRotatorSnapCount = 0;
			}
		}
		else
		{
			currentRotatorSnapCount = 0;
		}
	}

	private void setPosition(mNetworkBehaviourMessage message)
	{
		// The two getNextFloat calls run left to right, reading x and then y in the order
		// addFloats wrote them.
		calculateNewPosition(transform.position.x, transform.position.y, message.getNextFloat(), message.getNextFloat());
		this.transform.position = positionVector3Holder;
	}

	private void calculateNewPosition(float oldX, float oldY, float newX, float newY)
	{
		// Within snapDistance the axis eases by lerpCoeficent: old 0, new 0.5 and coefficient 0.3
		// give 0.15.
		if (Math.Abs(oldX - newX) < snapDistance)
		{
			currentSnapUpdatesX = 0;
			positionVector3Holder.x = Mathf.Lerp(oldX, newX, lerpCoeficent);
		}
		else
		{
			currentSnapUpdatesX++;
			// After snapUpdates far reports in a row on one axis, both axes jump to the reported
			// position and the y check is skipped. The counter is not reset here, so further far
			// reports keep snapping.
			if (currentSnapUpdatesX >= this.snapUpdates)
			{
				positionVector3Holder.x = newX;
				positionVector3Holder.y = newY;
				return;
			}
			positionVector3Holder.x = Mathf.Lerp(oldX, newX, lerpCoeficent);
		}
		
		if (Mathf.Abs(oldY - newY) < snapDistance)
		{
			currentSnapUpdatesY = 0;
			positionVector3Holder.y = Mathf.Lerp(oldY, newY, lerpCoeficent);
		}
		else
		{
			currentSnapUpdatesY++;
			if (currentSnapUpdatesY >= this.snapUpdates)
			{
				positionVector3Holder.y = newY;
				positionVector3Holder.x = newX;
				return;
			}
			positionVector3Holder.y = Mathf.Lerp(oldY, newY, lerpCoeficent);
		}

	}

	public void onDie () { }

	public void onDieFinal ()
	{
		this.synchronize = false;
		this.enabled = false;
	}
}
