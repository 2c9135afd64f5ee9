/*
 * Drives a spawned attacker toward an x destination with a Rigidbody2D. It jumps once on spawn,
 * jumps again at each listed x spot, and pauses while a shoot target is active. While running,
 * FixedUpdate holds the horizontal velocity and checks for jumps. While stopped by a target, it
 * polls that target and resumes once the target is gone or inactive. Reaching the destination or
 * dying stops the run and disables the component, and after that setRunning(true) has no effect.
 */
using UnityEngine;

public class SpawnedAttackerMovement : MonoBehaviour , Dieable, NewShootTargetListener {

    [SerializeField]
    protected float destination;
    [SerializeField]
    private float speed;
    [SerializeField]
    protected Rigidbody2D body;
	[SerializeField]
	private float initialJumpSpeed;
	[SerializeField]
	private float jumpSpeed;

    private Animator animator;
    private UnitRotator rotator;

	private bool running;
    private bool runningRight;

    private ShootableTarget shootTarget;
    private bool stoppedByTarget;

	[SerializeField]
	private float[] jumpSpots;
	private int currentJumpSpot = 0;

	void Start () {
        runningRight = transform.position.x < destination;
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();

        setRunning(true);

        jump(initialJumpSpeed);
	}

    void FixedUpdate () {
        if (running)
        {
            setRunning();
			checkForJump ();
        }
        else if (stoppedByTarget) {
            if (shootTarget == null || !shootTarget.isActiveTarget()) {
                stoppedByTarget = false;
                setRunning(true);
            }
        }
	}

    void setRunning () {

        // Velocity is rewritten only when its x is neither +speed nor -speed, so a unit already at
        // full speed keeps its x velocity.
        if (body.velocity.x != speed)
        {
            if (body.velocity.x != -speed)
            {
                body.velocity = new Vector2((runningRight) ? speed : -speed, body.velocity.y);
            }
        }

        // The unit is now on the other side of the destination from where it started, so it has
        // reached or passed it. For example, a unit that starts at x=2 heading for 10 stops once x
        // is 10 or more.
        if (runningRight != transform.position.x < destination)
        {
            setRunning(false);
            enabled = false;
        }
    }

	void checkForJump () {

		if (currentJumpSpot < jumpSpots.Length) {

			// Spots are used in array order. Running right, a spot fires once x reaches it;
			// running left, it fires once x is below it.
			if ((jumpSpots [currentJumpSpot] <= transform.position.x) == runningRight) {
                jump(jumpSpeed);
				currentJumpSpot ++;
			}
		}
	}

    protected void setRunning (bool on) {
        if (running == on)
        {
            return;
        }	
        // Once the component is disabled, nothing changes here, so a unit that has stopped for
        // good cannot restart.
        if (!enabled) {
            return;
        }

        running = on;
        animator.SetBool("running", on);

        if (!on)
        {
            body.velocity = new Vector2(0, body.velocity.y);
        }
        else
        {
            rotator.setFacingRight(transform.position.x < destination, UnitRotator.rotatePriority);
        }
    }

    public void newTarget(ShootableTarget target) {
        shootTarget = target;
        if (!stoppedByTarget) {
            setRunning(false);
            stoppedByTarget = true;
        }
    }

    protected void jump(float jSpeed)
    {
        body.velocity = new Vector2(body.velocity.x, jSpeed);
    }

    public void onDie() {

        setRunning(false);
        enabled = false;
    }

    public void onDieFinal() {
    }

}
