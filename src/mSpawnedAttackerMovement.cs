/*
 * Drives a spawned attacker horizontally toward a destination x, jumping at listed x positions. It
 * pauses while it has a shooting target or a melee enemy nearby. Start chooses the direction from
 * the side of the destination it begins on and jumps once. FixedUpdate keeps running or waits for
 * the stopping reason to clear. Crossing the destination or dying stops it and disables the
 * component; the final death step also freezes the body.
 */
using UnityEngine;

public class mSpawnedAttackerMovement : MonoBehaviour, mNewShootTargetListener, Dieable {

    [SerializeField]
    protected float destination; 					
	[SerializeField]
	protected Rigidbody2D body; 					
	[SerializeField]
    private Collider2D afterDeathCollider;         
	[SerializeField]
	private float speed, initialJumpSpeed, jumpSpeed;
	private Animator animator;
	private UnitRotator rotator;
	private bool running;
	private bool runningRight;
    [SerializeField]
	private float[] jumpSpots;
	private int currentJumpSpot = 0;
	private mEnemyMeeleeManager meeleeAttack;
	private bool stoppedByMeeleAttack = false;
	private mShootingTarget shootTarget;
	private bool stoppedByTarget = false;

	void Start () {
		runningRight = transform.position.x < destination;
		animator = GetComponent<Animator> ();
		rotator = GetComponent<UnitRotator> ();
		setRunning (true);
		jump (initialJumpSpeed);
	}

	void FixedUpdate () {
		if (running) {
			setRunning ();
			checkForJump ();
			checkForMeeleeAttack ();
		} else if (stoppedByTarget) {
			if (shootTarget == null || !shootTarget.isActiveTarget ()) {
				stoppedByTarget = false;
				setRunning (true);
			}
		} else if (stoppedByMeeleAttack && !meeleeAttack.hasNearbyEnemy ()) {
			stoppedByMeeleAttack = false;
			setRunning (true);
		}
	}

	private void setRunning () {
		// Velocity is rewritten only when the x speed is not already ±speed, and the vertical
		// speed is kept, so jumps are not cancelled.
		if (body.velocity.x != speed && body.velocity.x != -speed) {
        	body.velocity = new Vector2 (runningRight ? speed : -speed, body.velocity.y);
		}
		// The side flipping means the destination was crossed. For example, running right toward
		// 10 and reaching 10.2 stops it. setRunning(false) must run before disabling, because
		// setRunning returns early on a disabled component.
		if (runningRight != transform.position.x < destination) {
			setRunning (false);
			this.enabled = false;
		}
	}

	private void checkForJump () {
		if (currentJumpSpot < jumpSpots.Length) {
			// This reads as (spot <= x) == runningRight. Running right, it jumps once x reaches
			// the spot; running left, once x drops below it. Only the current index is checked, so
			// spots must be listed in travel order.
			if (jumpSpots [currentJumpSpot] <= transform.position.x == runningRight) {
				jump (jumpSpeed);
				currentJumpSpot++;
			}
		}
	}

	private void checkForMeeleeAttack () {
		if (meeleeAttack == null) {
			return;
		}
		if (meeleeAttack.hasNearbyEnemy ()) {
			stoppedByMeeleAttack = true;
			setRunning (false);
		}
	}

	protected void setRunning(bool on) {
		// Once the component is disabled, nothing can restart or stop running.
		if (running == on || !this.enabled) {
			return;
		}
		running = on;
		animator.SetBool ("running", on);
		if (!on) {
			body.velocity = new Vector2 (0, body.velocity.y);
		} else {
			// Facing is chosen from the current position relative to the destination.
			rotator.setFacingRight (transform.position.x < destination, 1);
		}
	}

	public void newTarget(mShootingTarget target) {
		// A new target replaces the stored one even when the attacker is already stopped, so the
		// wait continues on the new target.
		shootTarget = target;
		if (!stoppedByTarget) {
			setRunning (false);
			stoppedByTarget = true;
		}
	}

	protected void jump (float jSpeed) {
		body.velocity = new Vector2 (body.velocity.x, jSpeed);
	}

	public void onDie() {
		afterDeathCollider.enabled = true;
		setRunning (false);
		this.enabled = false;
	}

	public virtual void onDieFinal() {
		// The final step makes the body static and turns off the after-death collider that onDie
		// enabled.
		body.bodyType = RigidbodyType2D.Static;
		afterDeathCollider.enabled = false;
		this.enabled = false;
	}

	public void setMeeleeAttack(mEnemyMeeleeManager meelee) {
		meeleeAttack = meelee;
	}
}
