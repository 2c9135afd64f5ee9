/*
 * Basic unit movement. Input calls set run and jump flags and at once update facing and animation,
 * recording each change in UnitRecorder. Every physics step then turns the flags into Rigidbody2D
 * velocity. Subclasses change behaviour through the virtual setRunning and setJumping.
 */
using UnityEngine;

public class UnitMovement : MonoBehaviour, Dieable, Jumpable, Runnable {
	[SerializeField] protected float runSpeed;
	[SerializeField] protected float jumpSpeed;

	protected bool runningRight;
	protected bool runningLeft;
	protected bool jumping;
	[SerializeField] protected GroundChecker groundChecker;
	/// <summary>
	/// These track what the animator was last told, so animator calls and recorder entries are made
	/// only when the state changes.
	/// </summary>
	protected bool animatingRun;
	protected bool animatingJump;

	protected Rigidbody2D body;
	protected Animator animator;
	protected UnitRecorder recorder;
	protected UnitRotator rotator;

	protected virtual void Awake() {
		body = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
		recorder = GetComponent<UnitRecorder>();
		rotator = GetComponent<UnitRotator>();
	}

	protected virtual void FixedUpdate() {
		setRunning();
		setJumping();
	}

	/// <summary>
	/// Right takes precedence when both directions are held. Only x is written, so gravity and
	/// jumps keep control of y.
	/// </summary>
	protected virtual void setRunning() {
		if(runningRight) {
			body.velocity = new Vector2(runSpeed, body.velocity.y);
		} else if(runningLeft) {
			body.velocity = new Vector2(-runSpeed, body.velocity.y);
		} else {
			body.velocity = new Vector2(0.0f, body.velocity.y);
		}
	}

	protected virtual void setJumping() {
		if(jumping && groundChecker.isOnGround()) {
			// A jump fires only when vertical speed is within 0.01 of zero. Holding jump therefore
			// jumps again after each landing, but not at the top of an arc while still grounded.
			if(body.velocity.y < 0.01f && body.velocity.y > -0.01f) {
				body.velocity = new Vector2(body.velocity.x, jumpSpeed);
			}
		}
	}

	public void runLeft(bool on) {
		startRunningLeft(on);
	}

	private void startRunningLeft(bool on) {
		runningLeft = on;
		checkOrientation();
		checkAnimation();
	}

	public void runRight(bool on) {
		startRunningRight(on);
	}

	private void startRunningRight(bool on) {
		runningRight = on;
		checkOrientation();
		checkAnimation();
	}

	public virtual void jumpUp(bool on) {
		startJumping(on);
	}

	/// <summary>
	/// Jumping does not call checkOrientation, since it never changes facing.
	/// </summary>
	protected virtual void startJumping(bool on) {
		jumping = on;
		checkAnimation();
	}


	/// <summary>
	/// Running and jumping are checked separately, so one input can start or stop both animations
	/// in a single call.
	/// </summary>
	protected virtual void checkAnimation() {
		if((runningLeft || runningRight) && !animatingRun) {
			changeRunningAnimation(true);
		} else if(!runningLeft && !runningRight && animatingRun) {
			changeRunningAnimation(false);
		}

		if(jumping && !animatingJump) {
			changeJumpingnimation(true);
		} else if(!jumping && animatingJump) {
			changeJumpingnimation(false);
		}
	}

	protected virtual void changeRunningAnimation(bool on) {
		recorder.recordBoolAnimation(UnitBoolAnimationRecord.RUNNING, on);
		animatingRun = on;
		animator.SetBool("running", on);
	}

	protected virtual void changeJumpingnimation(bool on) {
		recorder.recordBoolAnimation(UnitBoolAnimationRecord.JUMPING, on);
		animatingJump = on;
		animator.SetBool("jumping", on);
	}

	/// <summary>
	/// The rotator turns, and the recorder is told, only when the run direction disagrees with the
	/// facing. With no direction held the facing is kept.
	/// </summary>
	protected virtual void checkOrientation() {
		if(runningRight && !rotator.isFacingRight()) {
			rotator.setFacingRight(true);
			recorder.recordRotatorState(true);
		} else if(runningLeft && rotator.isFacingRight()) {
			rotator.setFacingRight(false);
			recorder.recordRotatorState(false);
		}
	}
	
	/// <summary>
	/// Stops horizontal motion and disables the component so FixedUpdate no longer runs. The ground
	/// checker is deactivated only when one is assigned.
	/// </summary>
	public virtual void onDie() {
		body.velocity = new Vector2(0.0f, body.velocity.y);
		enabled = false;
		if(groundChecker != null) {
			groundChecker.gameObject.SetActive(false);
		}
	}

	public void onDieFinal() {
		//do nothing
	}
}
