/*
 * Patrols an enemy back and forth by walkDistance along x, pausing waitTime at each end. x is kept
 * in positionHolder and written to the transform each step, while y is copied from the transform
 * so gravity or other motion still applies vertically. Gaining a target puts the unit into an
 * attacking state that halts patrol; after the target is lost it waits more than a second before
 * resuming and turning back to its patrol direction.
 */
using UnityEngine;
using System;

public class EnemyUnitMovement : MonoBehaviour, Dieable, NewShootTargetListener {

    private Animator animator;
    private bool isAnimatingRun;
    [SerializeField]
    private float walkDistance;
    [Range(0.1f, 20f)]
    [SerializeField]
    private float walkSpeed;
    [Range(0f, 10f)]
    [SerializeField]
    private float waitTime;
    private bool isWaiting;
    private float currentWaitTime;
    private float currentTimeWithoutTarget;
    /// <summary>
    /// Starts true so nothing moves until Start calls startRunning.
    /// </summary>
    private bool paused = true;

    private bool runningRight;
    private float startPosition;
    private float destinationPosition;
    private Vector3 positionHolder;
    private UnitRotator rotator;
    private bool hasTarget;
    private bool isAttacking;

    protected virtual void Awake() {
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }

    protected void Start() {
        positionHolder = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // A positive walkDistance starts the patrol to the right, and zero or negative starts it
        // to the left; the distance itself is used as an absolute value.
        startRunning(walkDistance > 0);
    }

    protected void FixedUpdate() {
        // Grace period: attacking only ends after more than 1 s without a target, and the unit
        // then faces its patrol direction again.
        if (!hasTarget && isAttacking) {
            currentTimeWithoutTarget += Time.fixedDeltaTime;
            if (currentTimeWithoutTarget > 1f) {
                isAttacking = false;
                rotator.setFacingRight(runningRight);
            }
        }
        if (paused || isAttacking) {
            setRunningAnim(false);
            return;
        }
        if (!isWaiting) {
            calculateRun();
        } else {
            calculateWaiting();
        }
    }

    private void calculateWaiting() {
        setRunningAnim(false);
        currentWaitTime += Time.fixedDeltaTime;
        if (currentWaitTime > waitTime) {
            // Each wait ends by reversing direction. With start x 0 and walkDistance 3, the unit
            // walks to 3, waits, then heads for 0.
            startRunning(!runningRight);
        }
    }

    private void calculateRun() {
        setRunningAnim(true);
        if (runningRight) {
            positionHolder.x += walkSpeed * Time.fixedDeltaTime;
            // Overshoot is snapped back to the destination by stopRunning, so each leg ends
            // exactly on its end point.
            if (positionHolder.x > destinationPosition) {
                stopRunning();
            }
        } else {
            positionHolder.x -= walkSpeed * Time.fixedDeltaTime;
            if (positionHolder.x < destinationPosition) {
                stopRunning();
            }
        }
        positionHolder.y = transform.position.y;
        transform.position = positionHolder;
    }

    private void stopRunning() {
        positionHolder.x = destinationPosition;
        isWaiting = true;
    }

    private void setRunningAnim(bool on) {
        // The animator is written only when the flag changes.
        if (on != isAnimatingRun) {
            isAnimatingRun = on;
            animator.SetBool("running", on);
        }
    }

    private void startRunning(bool right) {
        paused = false;
        currentWaitTime = 0;
        isWaiting = false;
        runningRight = right;
        rotator.setFacingRight(runningRight);
        // The new leg is measured from the transform x, not from positionHolder.
        startPosition = transform.position.x;
        if (right)
        {
            destinationPosition = startPosition + Mathf.Abs(walkDistance);
        }
        else
        {
            destinationPosition = startPosition - Mathf.Abs(walkDistance);
        }
    }

    public void onDie() {
        enabled = false;
    }

    public void onDieFinal() {
    }

    public void newTarget(ShootableTarget target) {
        if (target == null) {
            // Repeated null notifications do not restart the grace timer; only the first loss
            // does.
            if (hasTarget) {
                hasTarget = false;
                currentTimeWithoutTarget = 0;
            }
        } else {
            hasTarget = true;
            isAttacking = true;
        }
    }
}
