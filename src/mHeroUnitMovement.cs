/*
 * Hero movement stays disabled until setUnitObject gives it the unit's body, animator, recorder,
 * rotator and ground checker, and then it makes an initial upward jump.
 */
using UnityEngine;

public class mHeroUnitMovement : mUnitMovement
{

	// Methods

	public void setHeroSpeed(float speed, float defaultHeroGenotypeSpeed)
	{
		runSpeed = speed;
		// The run animation speed is relative to the default, so a speed of 6 against a default of
		// 4 plays at 1.5x.
		animator.SetFloat("runSpeed", speed/defaultHeroGenotypeSpeed);
	}

	protected override void movementAwake()
	{
		enabled = false;
	}

	public virtual void setUnitObject(GameObject obj, GroundChecker groundChecker)
	{
		enabled = true;
		this.groundChecker = groundChecker;
		body = obj.GetComponent<Rigidbody2D>();
		animator = obj.GetComponent<Animator>();
		recorder = obj.GetComponent<mUnitRecorder>();
		rotator = obj.GetComponent<UnitRotator>();
		initialJump();
	}

	protected virtual void initialJump()
	{
		body.velocity = new Vector2(body.velocity.x, jumpSpeed * 0.85f);
	}
}
