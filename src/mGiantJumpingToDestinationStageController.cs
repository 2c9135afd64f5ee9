/*
 * Boss stage that jumps to a fixed desiredPosition in a configured direction. startStage makes the
 * body dynamic, faces the jumpingRight direction and starts the jump animation, and jumpUp(true)
 * applies the jump velocity. Once x passes desiredPosition.x the boss is snapped there, horizontal
 * motion stops and the stomp fires. The stage ends one second later, facing desiredDirectionRight
 * with a static body.
 */
using UnityEngine;

public class mGiantJumpingToDestinationStageController : mBossStageController, Jumpable
{
	[SerializeField]
	float jumpSpeed;
	[SerializeField]
	float forwardSpeed;
	[SerializeField]
	bool jumpingRight;
	[SerializeField]
	bool desiredDirectionRight;
	[SerializeField]
	Vector2 desiredPosition;

	Rigidbody2D body;
	bool jumped;
	bool atXPosition;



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
		// Only x is checked, and jumpingRight must point toward desiredPosition.x; a boss already
		// past that point meets the check on the first step.
		if (jumpingRight && transform.position.x >= desiredPosition.x || !jumpingRight && transform.position.x <= desiredPosition.x)
		{
			// Snapping removes the overshoot of the last physics step; z is forced to 0.
			transform.position = new Vector3(desiredPosition.x, transform.position.y, 0);
			atXPosition = true;
			body.velocity = new Vector2(0, body.velocity.y);
			animator.SetBool("jumping", false);
			((mGiantBossController)bossController).performJumpStomp();
			// stopStage is invoked by name after 1 second.
			Invoke("stopStage", 1);
		}
	}

	public override void startStage()
	{
		this.enabled = true;
		body.bodyType = RigidbodyType2D.Dynamic;
		GetComponent<UnitRotator>().setFacingRight(jumpingRight, UnitRotator.rotatePriority);
		animator.SetBool("jumping", true);
		jumped = false;
		atXPosition = false;
	}

	protected override void stopStage()
	{
		this.enabled = false;
		// A static body is not moved by physics between stages.
		body.bodyType = RigidbodyType2D.Static;
		GetComponent<UnitRotator>().setFacingRight(desiredDirectionRight, UnitRotator.rotatePriority);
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
