/*
 * Replaces the hero's jump with a jetpack. While jumping, each physics step pushes the body up and
 * burns fuel; while not jumping, fuel refills to full over refuelTime seconds. Running out of fuel
 * ends the jump, the owner's UI shows the fuel level, and the run animation plays only on the
 * ground.
 */
using UnityEngine;

public class mJetpackHeroMovementController : mHeroUnitMovement
{

	// Private fields

	[SerializeField]
	float fuelCapacity;

	[SerializeField]
	private float jetPower;

	[SerializeField]
	private float refuelTime;

	[SerializeField]
	private float gravityScale;

	private float currentFuel;



	protected override void Awake()
	{
		base.Awake();
		// Fuel is kept as a fraction of a full tank, from 0 to 1.
		currentFuel = 1;
	}

	public override void setUnitObject(GameObject obj, GroundChecker groundChecker)
	{
		base.setUnitObject(obj, groundChecker);
		body.gravityScale = gravityScale;
	}

	// Methods

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		calculateFuel();
		checkJetpackAnimation();
	}

	private void flyUp()
	{
		float addedSpeed = jetPower * Time.fixedDeltaTime * 30;
		float divider = 1;

		if (body.velocity.y > 0.5f)
		{
			// Above 5 units per second of upward speed the push shrinks in proportion, so at 10 it
			// is halved, which limits how fast the unit climbs.
			divider = body.velocity.y / (5);
			if (divider<1f) divider = 1;
		}
		body.AddForce(new Vector2(0, addedSpeed / divider));
		currentFuel -= (addedSpeed / jetPower) / (fuelCapacity * 60);
	}

	protected override void startJumping(bool on)
	{
		jumping = on;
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
		if (hasAuthority () && mUiManager.instance.getUnitControl () != null)
			mUiManager.instance.getUnitControl ().showChargeLevel (currentFuel);
	}

	protected override void initialJump()
	{

	}

	protected override void checkAnimation()
	{
		
	}

	private void checkJetpackAnimation()
	{
		if ((runningLeft || runningRight) && !animatingRun && groundChecker.isOnGround())
		{
			changeRunningAnimation(true);
		}
		else if (((!groundChecker.isOnGround() || (!runningLeft && !runningRight)) && animatingRun))
		{
			changeRunningAnimation(false);
		}
	}
}
