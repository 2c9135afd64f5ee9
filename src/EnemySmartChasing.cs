/*
 * Drives a ground enemy toward its current shoot target using physics velocity. FixedUpdate runs
 * chase only while the target exists and reports itself active. chase first handles a running
 * follow-down, then decides between jumping up to a higher target and following down to a lower
 * one, and finally either runs along x or stands facing the target. Vertical decisions use timers
 * (timeOutOfYDistance, targetUnderTime, followingDownTime) that count fixed steps, so a height
 * difference must last before the enemy reacts. newTarget resets the chase state and is also
 * reused to abandon a follow-down that takes too long.
 */
using UnityEngine;

public class EnemySmartChasing : MonoBehaviour, Dieable, NewShootTargetListener {
    protected Rigidbody2D body;
    [SerializeField]
    private EnemyTargetSeeker targetSeeker;
    protected ShootableTarget target;
    protected UnitRotator rotator;
    protected Animator animator;
    //RunAnim
    private bool animatingRun;
    //RunSettings
    [SerializeField]
    [Header("X axis chasing:")]
    private float runSpeed;
    [SerializeField]
    private float desiredMinXDistance; //minimum desired distance beetween enemy and target on x axis
    [SerializeField]
    protected float desiredMaxXDistance; //maximum desired distance beetween enemy and target on x axis
    /// <summary>
    /// Latch for the x-distance hysteresis in hasChasedTarget; it is reset whenever a new target is
    /// assigned.
    /// </summary>
    private bool chasedTarget;
    //JumpSettings
    [SerializeField]
    protected float jumpSpeed;
    [SerializeField]
    private float jumpCooldown;
    private float lastJumpTime;
    //FollowingDown
    private float followingDownTime;
    /// <summary>
    /// Seconds a follow-down may last before it is abandoned through newTarget.
    /// </summary>
    private const float FOLLOW_DOWN_TIMEOUT = 8f;
    //JumpAndFollowDownSettings
    [SerializeField]
    [Header("Y axis chasing:")]
    private float maxDesiredYDistance = 1f;
    [SerializeField]
    private float jumpingStartTimeout = 1f;
    [SerializeField]
    private float followingDownStartTimeout = 1f;
    private float targetUnderTime;
    private bool followingDown;
    /// <summary>
    /// Direction chosen for the current follow-down, captured on the first step the target is seen
    /// below.
    /// </summary>
    private bool followRight;

    private float timeOutOfYDistance;

    private void Awake() {
        body = GetComponent<Rigidbody2D>();
        rotator = GetComponent<UnitRotator>();
        animator = GetComponent<Animator>();
    }

    private void Start() {
        body.bodyType = RigidbodyType2D.Dynamic;
    }

    protected virtual void FixedUpdate() {
        if (hasTarget()) {
            chase();
        }
    }

    protected virtual void chase() {
        // A follow-down in progress takes over the whole step, so the x chase and the jump check
        // are skipped until it ends.
        if (followingDown) {
            followDown();
            return;
        }
        // Jumping and starting a follow-down are exclusive in one step; when a jump is wanted but
        // not allowed, no follow-down is started that step either.
        if (shouldJump()) {
            if (canJump()) {
                jump();
            }
        } else if (shouldFollowDown()) {
            followingDownTime = 0;
            followingDown = true;
            rotator.setFacingRight(followRight);
        }
        if (!hasChasedTarget()) {
            moveToTarget();
        } else {
            chased();
        }
    }

    protected virtual void chased() {
        stopRunning();
        turnToTarget();
    }

    private void moveToTarget() {
        if (target.transform.position.x > transform.position.x) {
            runRight();
        }
        else {
            runLeft();
        }
    }

    protected void stopRunning() {
        if (body.velocity.x != 0) {
            body.velocity = new Vector2(0, body.velocity.y);
        }
        if (animatingRun) {
            animatingRun = false;
            animator.SetBool("running", false);
        }
    }

    protected void runRight() {
        if (body.velocity.x != runSpeed) {
            body.velocity = new Vector2(runSpeed, body.velocity.y);
        }
        if (!animatingRun) {
            animatingRun = true;
            animator.SetBool("running", true);
        }
    }

    protected void runLeft() {
        if (body.velocity.x != -runSpeed) {
            body.velocity = new Vector2(-runSpeed, body.velocity.y);
        }
        if (!animatingRun) {
            animatingRun = true;
            animator.SetBool("running", true);
        }
    }

    /// <summary>
    /// While falling, horizontal speed is zeroed; otherwise the enemy runs in the stored direction
    /// until it drops off a ledge. The follow-down ends once the enemy is no higher than target y
    /// plus target height plus maxDesiredYDistance.
    /// </summary>
    private void followDown() {
        if (body.velocity.y < -0.0001f) {
            stopRunning();
        } else if (followRight) {
            runRight();
        } else {
            runLeft();
        }
        if (target.transform.position.y + target.height + maxDesiredYDistance >= transform.position.y) {
            turnToTarget();
            followingDown = false;
        } else {
            followingDownTime+=Time.fixedDeltaTime;
            if (followingDownTime > FOLLOW_DOWN_TIMEOUT) {
                // Timeout trace: newTarget clears followingDown and flips followRight.
                // targetUnderTime was not reset during the follow-down, so it is still above
                // followingDownStartTimeout and not zero. The next shouldFollowDown therefore
                // keeps the flipped direction and restarts the follow-down at once, the other way.
                newTarget(target);
            }
        }
    }

    /// <summary>
    /// Hysteresis on x distance. With desiredMinXDistance 2 and desiredMaxXDistance 4, the enemy
    /// stops once within 2 and only runs again after the gap exceeds 4, which avoids flicker at one
    /// threshold.
    /// </summary>
    private bool hasChasedTarget() {
        if (!chasedTarget) {
            if (Mathf.Abs(target.transform.position.x - transform.position.x) <= desiredMinXDistance) {
                chasedTarget = true;
                return true;
            }
            return false;
        } else {
            if (Mathf.Abs(target.transform.position.x - transform.position.x) > desiredMaxXDistance) {
                turnToTarget();

                chasedTarget = false;
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Sets vertical speed directly and keeps the horizontal one. The jump animation flag is
    /// cleared 0.4 s later through Invoke, which looks the method up by its string name, so
    /// renaming stopJumpingAnim breaks it.
    /// </summary>
    protected virtual void jump() {
        body.velocity = new Vector2(body.velocity.x, jumpSpeed);
        lastJumpTime = Time.timeSinceLevelLoad;
        startJumpingAnim();
        Invoke("stopJumpingAnim", 0.4f);
    }

    protected void startJumpingAnim() {
        animator.SetBool("jumping", true);
    }

    protected void stopJumpingAnim() {
        animator.SetBool("jumping", false);
    }

    protected virtual bool shouldJump() {
        // Example: target at y 5 with height 1 and maxDesiredYDistance 1 gives a threshold of 3;
        // an enemy at y 2 accumulates time and jumps once it has exceeded jumpingStartTimeout.
        if (target.transform.position.y - target.height - maxDesiredYDistance > transform.position.y) {
            timeOutOfYDistance += Time.fixedDeltaTime;
            return timeOutOfYDistance > jumpingStartTimeout;
        } else {
            timeOutOfYDistance = 0;
            return false;
        }
    }

    private bool shouldFollowDown() {
        if (target.transform.position.y + target.height + maxDesiredYDistance < transform.position.y) {
            if (targetUnderTime == 0) {
                followRight = target.transform.position.x > transform.position.x;
            }
            targetUnderTime += Time.fixedDeltaTime;
            return targetUnderTime > followingDownStartTimeout;
        }
        else {
            targetUnderTime = 0;
            return false;
        }
    }

    private bool canJump() {
        // A near-zero vertical velocity stands in for being grounded, so no jump starts while
        // rising or falling.
        if (body.velocity.y > 0.0001f || body.velocity.y < -0.0001f) {
            return false;
        }
        if (Time.timeSinceLevelLoad < lastJumpTime + jumpCooldown) {
            return false;
        }
        return true;
    }

    protected void turnToTarget() {
        if (rotator.isFacingRight() != (target.transform.position.x > transform.position.x)) {
            rotator.setFacingRight(target.transform.position.x > transform.position.x);
        }
    }

    private bool hasTarget() {
        // Only a target that is present and reports isActiveTarget is chased; an inactive one
        // pauses chasing without clearing it.
        if (target == null) {
            return false;
        }
        if (!target.isActiveTarget()) {
            return false;
        }
        return true;
    }

    public void newTarget(ShootableTarget target) {
        this.target = target;
        if (target != null) {
            followingDown = false;
            chasedTarget = false;
            // followRight is toggled here so that a timed-out follow-down tries the other
            // direction.
            followRight = !followRight;
            turnToTarget();
        } else {
            // With no target, horizontal motion stops; the jump and follow-down flags are left as
            // they are.
            stopRunning();
        }
    }

    public virtual void onDie() {
        // Disabling the component stops FixedUpdate, so the enemy no longer chases after death.
        this.enabled = false;
    }

    public void onDieFinal() {

    }

    public void makeGlobalChasing() {
        // Each call multiplies the seek range by 50 again, so repeated calls compound.
        targetSeeker.maxSeekDistance *= 50;
    }
}
