/*
 * Networked run and jump control for a unit. runLeft, runRight and jumpUp set flags locally,
 * update facing and animation, and send 'L', 'R' or 'J' messages; receivers apply the same flags
 * without resending. Each physics step turns the flags into Rigidbody2D velocity. The authority
 * also resends all three flags as an 'A' message about every 0.3 seconds, so copies that missed a
 * message catch up. Animation and rotation changes are recorded only on the authority.
 */
using UnityEngine;

public class mUnitMovement : mNetworkBehaviour, Dieable, Jumpable, Runnable
{
	[SerializeField]
	protected float runSpeed;
	[SerializeField]
	protected float jumpSpeed;
	protected bool runningRight;
	protected bool runningLeft;
	protected bool jumping;
	[SerializeField] protected GroundChecker groundChecker;

	protected bool animatingRun;
	protected bool animatingJump;
	protected Rigidbody2D body;
	protected Animator animator;
	protected mUnitRecorder recorder;
	protected UnitRotator rotator;

	/// <summary>
	/// Time accumulated since the last 'A' message.
	/// </summary>
	float currentRefreshTime;
	float refreshTime = 0.3f;

	protected override void Awake()
	{
		base.Awake();
		movementAwake();
	}

	/// <summary>
	/// Called from Awake after base.Awake; overrides can extend the component lookup.
	/// </summary>
	protected virtual void movementAwake()
	{
		body = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
		recorder = GetComponent<mUnitRecorder>();
		rotator = GetComponent<UnitRotator>();
	}

	protected virtual void FixedUpdate()
	{
		// Every instance applies velocity from its own flags; only the authority sends the
		// periodic refresh.
		setRunning();
		setJumping();
		if (hasAuthority())
		{
			refreshMovement();
		}
	}

	protected virtual void setRunning()
	{
		if (runningRight)
		{
			// Right wins when both flags are set, and vertical speed is kept as it is.
			body.velocity = new Vector2(runSpeed, body.velocity.y);
		}
		else if (runningLeft)
		{
			body.velocity = new Vector2(-runSpeed, body.velocity.y);
		}
		else
		{
			body.velocity = new Vector2(0, body.velocity.y);
		}
	}

	protected virtual void setJumping()
	{
		if (jumping && groundChecker.isOnGround())
		{
			// Jumps only when on the ground with a vertical speed within ±0.01, so holding jump
			// adds no speed while rising. A flag that stays set jumps again after landing.
			if (body.velocity.y < 0.01f && body.velocity.y > -0.01f)
			{
				body.velocity = new Vector2(body.velocity.x, jumpSpeed);
			}
		}
	}

	public void runLeft(bool on)
	{
		// Local state changes first so that the message carries the new flag.
		startRunningLeft(on);
		sendRunLeftRefreshMessage();
	}

	void sendRunLeftRefreshMessage()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('L').addBooleans(runningLeft), false, false);
	}

	void startRunningLeft(bool on)
	{
		runningLeft = on;
		checkOrientation();
		checkAnimation();
	}

	public void runRight(bool on)
	{
		startRunningRight(on);
		sendRunRightRefreshMessage();
	}

	void sendRunRightRefreshMessage()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('R').addBooleans(runningRight), false, false);
	}

	void startRunningRight(bool on)
	{
		runningRight = on;
		checkOrientation();
		checkAnimation();
	}

	public virtual void jumpUp(bool on)
	{
		startJumping(on);
		sendJumpingRefreshMessage();
	}

	void sendJumpingRefreshMessage()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('J').addBooleans(jumping), false, false);
	}

	protected virtual void startJumping(bool on)
	{
		jumping = on;
		checkAnimation();
	}

	protected virtual void checkAnimation()
	{
		// animatingRun and animatingJump limit SetBool calls and recording to real changes;
		// repeated calls with the same state do nothing.
		if (runningLeft || runningRight)
		{
			if (!animatingRun)
			{
				changeRunningAnimation(true);
			}
		}
		else if (!runningLeft && !runningRight && animatingRun)
		{
			changeRunningAnimation(false);
		}

		if (jumping && !animatingJump)
		{
			changeJumpingnimation(true);
		}
		else if (!jumping && animatingJump)
		{
			changeJumpingnimation(false);
		}
	}

	protected virtual void changeRunningAnimation(bool on)
	{
		if (hasAuthority())
		{
			recorder.recordBoolAnimation(UnitBoolAnimationRecord.RUNNING, on);
		}
		animatingRun = on;
		animator.SetBool("running", on);
	}

	protected virtual void changeJumpingnimation(bool on)
	{
		if (hasAuthority())
		{
			recorder.recordBoolAnimation(UnitBoolAnimationRecord.JUMPING, on);
		}
		animatingJump = on;
		animator.SetBool("jumping", on);
	}

	void checkOrientation()
	{
		// Facing follows the run flags with right checked first; with neither flag set, facing is
		// left unchanged.
		if (runningRight && !rotator.isFacingRight())
		{
			rotator.setFacingRight(true, UnitRotator.rotatePriority);
			if (hasAuthority())
			{
				recorder.recordRotatorState(true);
			}
		}
		else if (runningLeft && rotator.isFacingRight())
		{
			rotator.setFacingRight(false, UnitRotator.rotatePriority);
			if (hasAuthority())
			{
				recorder.recordRotatorState(false);
			}
		}
	}

	public virtual void onDie()
	{
		// Stops horizontal motion but keeps falling speed. Disabling the component stops
		// FixedUpdate, so no more velocity updates or refresh messages follow.
		body.velocity = new Vector2(0, body.velocity.y);
		this.enabled = false;
		if (groundChecker != null)
		{
			groundChecker.gameObject.SetActive(false);
		}
	}

	public void onDieFinal()
	{
	}

	void refreshMovement ()
	{
		currentRefreshTime += Time.fixedDeltaTime;
		// Example: with a 0.02 physics step the counter passes 0.3 after roughly 16 steps.
		if (currentRefreshTime > refreshTime)
		{
			currentRefreshTime = 0;
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('A').addBooleans(runningRight, runningLeft, jumping), false, false);
		}
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
			case 'R':
				startRunningRight(message.getNextBoolean());
				break;
			case 'L':
				startRunningLeft(message.getNextBoolean());
				break;
			case 'J':
				startJumping(message.getNextBoolean());
				break;
			// The read order must match the send order in refreshMovement: right, left, then jump.
			case 'A':
				startRunningRight(message.getNextBoolean());
				startRunningLeft(message.getNextBoolean());
				startJumping(message.getNextBoolean());
				break;
		}
	}
}
