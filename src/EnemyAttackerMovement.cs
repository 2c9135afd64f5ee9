/*
 * Drives a non-chasing enemy along x toward a destination. It hops at set jump spots, halts when
 * its target seeker reports a target, and resumes once that target is null or inactive. Start
 * gives the first half-height hop and fixes the direction. FixedUpdate then enforces run speed,
 * uses up jump spots in order, clears the jump flag on landing, and enables the seeker past
 * startSeekingEnemyPosition. Reaching the destination or dying stops the run and disables the
 * component.
 */
using UnityEngine;

public class EnemyAttackerMovement : MonoBehaviour, Dieable, NewShootTargetListener {

    private Rigidbody2D body;

    private float speed;
    private float[] jumpSpots;
    private float destination;
    private float jumpSpeed;
    private float gravityScale;

    private UnitRotator rotator; 
    private Animator animator;

    private ShootableTarget shootTarget;

    private bool stopped;
    private bool stoppedByTarget;
    private bool running;
    private bool jumping;
    private bool runningRight;

    private float startSeekingEnemyPosition;
    private bool seekingEnemy;

    private int currentJumpSpot;

    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }

    private void Start()
    {
        setRunningAnim(true);
        body.bodyType = RigidbodyType2D.Dynamic;
        body.gravityScale = gravityScale;

        jump(jumpSpeed / 2);

        // The direction is fixed here once; every later check compares against it.
        runningRight = transform.position.x < destination;
    }

    private void FixedUpdate()
    {
        if (jumping)
            checkJump();

        if (running) {
            setRunning();

            checkForJump();
        }
        else if (stoppedByTarget) {
            if (shootTarget == null || !shootTarget.isActiveTarget()) {
                stoppedByTarget = false;
                setRunningAnim(true);
            }
        }

        if (!seekingEnemy)
            if (runningRight == transform.position.x > startSeekingEnemyPosition) {
                seekingEnemy = true;
                GetComponent<EnemyTargetSeeker>().enabled = true;
            }
    }

    public void init(float speed, float[] jumpSpots, float destination, float jumpSpeed, float gravityScale, float startSeekingEnemyPosition)
    {
        this.speed = speed;
        this.jumpSpots = jumpSpots;
        this.destination = destination;
        this.jumpSpeed = jumpSpeed;
        this.gravityScale = gravityScale;
        this.startSeekingEnemyPosition = startSeekingEnemyPosition;

        // The seeker stays off until FixedUpdate sees that threshold crossed.
        GetComponent<EnemyTargetSeeker>().enabled = false;
    }

    public void newTarget(ShootableTarget target)
    {
        shootTarget = target;
        // Stopping zeroes horizontal velocity; FixedUpdate resumes running once the target is null
        // or no longer active.
        if (!stoppedByTarget) {
            setRunningAnim(false);
            stoppedByTarget = true;
        }
    }

    private void checkForJump()
    {
        if (currentJumpSpot < jumpSpots.Length) {
            // Only the next unused spot is checked, so spots take effect in array order. With a
            // spot at 4, running right triggers at x >= 4 and running left at x < 4.
            if (jumpSpots[currentJumpSpot] <= transform.position.x == runningRight) {
                jump(jumpSpeed);
                currentJumpSpot++;
            }
        }
    }

    private void setRunning()
    {
        // While stopped, the run state stays on but horizontal speed is held at zero.
        if (stopped)
        {
            if (body.velocity.x != 0)
                body.velocity = new Vector2(0, body.velocity.y);

            return;
        }  

        if (body.velocity.x != speed)
            if (body.velocity.x != -speed)
                body.velocity = new Vector2(runningRight ? speed : -speed, body.velocity.y);

        // Past the destination, the run animation is stopped before disabling, because
        // setRunningAnim does nothing once the component is disabled.
        if (runningRight != transform.position.x < destination)
        {
            setRunningAnim(false);
            enabled = false;
        }
    }

    private void checkJump()
    {
        // Landing is detected as a vertical velocity of exactly zero.
        if (body.velocity.y == 0) {
            animator.SetBool("jumping", false);
            jumping = false;
        }
    }

    protected void jump(float jSpeed)
    {
        animator.SetBool("jumping", true);
        jumping = true;

        body.velocity = new Vector2(body.velocity.x, jSpeed);
    }

    protected void setRunningAnim(bool on) {
        // Does nothing when the state is unchanged or the component is disabled.
        if (running == on || !enabled)
            return;

        running = on;
        animator.SetBool("running", on);

        if (!on)
            body.velocity = new Vector2(0, body.velocity.y);
        else
            rotator.setFacingRight(transform.position.x < destination);
    }

    public void startMoving()
    {
        stopped = false;
    }

    public void stopMoving()
    {
        stopped = true;
    }

    public void onDie()
    {
        setRunningAnim(false);
        enabled = false;
    }

    public void onDieFinal()
    {
    }
    
}
