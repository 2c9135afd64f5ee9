/*
 * Jetpack movement for a unit that is not a hero: holding jump spends fuel to push the body up
 * each physics step, and releasing it refills the fuel. It also drives the propulsion and
 * on-ground animator parameters, and on the owner it records them and shows the fuel level in the
 * UI.
 */
using UnityEngine;

public class mJetpackMovement : mUnitMovement {

	// Private fields

	[SerializeField]
	float fuelCapacity;

	[SerializeField]
	private float jetPower;

	[SerializeField]
	private float refuelTime;

	private float currentFuel;

	private bool animatingOnGround;



	protected override void Awake()
	{
		base.Awake();
		currentFuel = 1;
	}

	// Methods

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		calculateFuel();
		checkGroundAnim();
	}

	private void flyUp()
	{
		float addedSpeed = jetPower * Time.fixedDeltaTime * 30;
		float divider = 1;

		if (body.velocity.y > 0.5f)
		{
			divider = body.velocity.y / (5);
			if (divider<1f) divider = 1;
		}
		body.AddForce(new Vector2(0, addedSpeed / divider));
		// Each step costs 30 times the step length divided by fuelCapacity*60. With a 0.02 s step
		// and a capacity of 1 that is 0.01 per step, so a full tank lasts 100 steps, or 2 seconds.
		currentFuel -= (addedSpeed / jetPower) / (fuelCapacity * 60);
	}

	protected override void startJumping(bool on)
	{
		jumping = on;
		if (on)
			setPropulsionAnim(1);
		else
			setPropulsionAnim(0);
	}

	private void calculateFuel()
	{
		if (jumping)
		{
			if (currentFuel <= 0)
				startJumping(false);
			else
				flyUp();
		}
		else
		{
			currentFuel += Time.fixedDeltaTime / refuelTime;
			if (currentFuel > 1)
				currentFuel = 1;
		}
		if (hasAuthority())
			mUiManager.instance.getUnitControl().showChargeLevel(currentFuel);
	}

	private void checkGroundAnim()
	{
		if (groundChecker.isOnGround() != animatingOnGround)
		{
			setanimatingOnGround();
		}
	}

	private void setanimatingOnGround()
	{
		animatingOnGround = groundChecker.isOnGround();
		animator.SetBool("onground", animatingOnGround);
		if (hasAuthority())
			recorder.recordBoolAnimation(UnitBoolAnimationRecord.ONGROUND, animatingOnGround);
	}

	private void setPropulsionAnim(float propulsion)
	{
		animator.SetFloat("propulsion", propulsion);
		if (hasAuthority())
			recorder.recordFloatAnimation(UnitFloatAnimationRecord.PROPULSION, propulsion);
	}
}
