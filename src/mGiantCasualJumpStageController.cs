/*
 * Boss stage that jumps toward each entry of jumpIdealDestinations in turn. startStage picks the
 * destination, computes the direction, horizontal speed and landing x, faces that way and starts
 * the jumping animation. The jump itself fires when jumpUp(true) is called. FixedUpdate then
 * watches for the landing x, stops horizontal motion, triggers the boss stomp and ends the stage
 * one second later with a static body.
 */
using UnityEngine;

public class mGiantCasualJumpStageController : mBossStageController, Jumpable
{
	[SerializeField]
	float[] jumpIdealDestinations;
	[SerializeField]
	float jumpSpeed;
	[SerializeField]
	float maxForwardSpeed;
	[SerializeField]
	float maxJumpDistance;

	Rigidbody2D body;
	bool jumped;
	bool atXPosition;
	bool jumpingRight;
	float forwardSpeed;
	float destination;

	/// <summary>
	/// Starts at -1 so the first selectDestination lands on index 0.
	/// </summary>
	int currentDestination = -1;

	protected override void Awake()
	{
		base.Awake();
		body = GetComponent<Rigidbody2D>();
	}

	void doJump ()
	{
		if (jumpingRight)
		{
			body.velocity = new Vector2(forwardSpeed, jumpSpeed);
		}
		else
		{
			body.velocity = new Vector2(-forwardSpeed, jumpSpeed);
		}
		jumped = true;
	}

	protected void FixedUpdate()
	{
		if (jumped && !atXPosition)
		{
			checkXDestination();
		}
	}

	void checkXDestination()
	{
		if (jumpingRight && transform.position.x >= destination || !jumpingRight && transform.position.x <= destination)
		{
			atXPosition = true;
			body.velocity = new Vector2(0, body.velocity.y);
			animator.SetBool("jumping", false);
			((mGiantBossController)bossController).performJumpStomp();
			// stopStage is invoked by name after 1 second, so renaming it breaks this call.
			Invoke("stopStage", 1);
		}
	}

	public override void startStage()
	{
		this.enabled = true;
		jumped = false;
		atXPosition = false;
		body.bodyType = RigidbodyType2D.Dynamic;

		selectDestination();
		calculateJump();

		GetComponent<UnitRotator>().setFacingRight(jumpingRight, UnitRotator.rotatePriority);
		animator.SetBool("jumping", true);
	}

	void calculateJump()
	{
		float xDistance = jumpIdealDestinations[currentDestination] - transform.position.x;

		// A target almost under the boss is pushed 0.4 to the right, so the jump always has some
		// distance and goes right. Example: an xDistance of -0.1 becomes 0.3.
		if (Mathf.Abs(xDistance) < 0.2f)
		{
			xDistance += 0.4f;
		}
		jumpingRight = xDistance > 0;

		xDistance = Mathf.Abs(xDistance);
		if (xDistance > maxJumpDistance)
		{
			xDistance = maxJumpDistance;
		}

		// Speed scales with distance. Example: maxJumpDistance 10, maxForwardSpeed 5 and a
		// distance of 4 give a speed of 2; anything farther is capped at full speed.
		forwardSpeed = maxForwardSpeed * (xDistance / maxJumpDistance);
		// The landing x uses the capped distance, so a far target is not reached in one stage.
		destination = transform.position.x + (jumpingRight? xDistance : - xDistance);
	}

	void selectDestination()
	{
		currentDestination++;
		if (currentDestination == jumpIdealDestinations.Length)
		{
			currentDestination = 0;
		}
	}

	protected override void stopStage()
	{
		this.enabled = false;
		body.bodyType = RigidbodyType2D.Static;
		base.stopStage();
	}

	public void jumpUp(bool on)
	{
		if (on)
		{
			doJump();
		}
	}
}
