/*
 * Moves an enemy toward its target by setting transform x directly, limited to the range minX to
 * maxX, without physics. newTarget starts or stops chasing, and the first start permanently
 * disables the linked patrol movement component. Each fixed step, while a target is held and
 * shouldChase is true, the enemy advances until close enough, updates the in-range state with
 * hysteresis, and faces the target.
 */
using UnityEngine;
using System;

public class EnemyUnitChasing : MonoBehaviour, Dieable, NewShootTargetListener {

    [SerializeField]
    private EnemyUnitMovement movement;
    [SerializeField]
    [Range(0.5f, 20f)]
    protected float minDesiredDistance;
    [SerializeField]
    [Range(1f, 25f)]
    private float maxDesiredDistance;
    [SerializeField]
    protected float maxX;
    [SerializeField]
    protected float minX;
    [Range(0.1f, 20f)]
    [SerializeField]
    protected float runSpeed;
    /// <summary>
    /// True while the target is within range; it is set below minDesiredDistance and cleared above
    /// maxDesiredDistance.
    /// </summary>
    protected bool chasen;

    private bool hasTarget;
    protected ShootableTarget target;
    [SerializeField]
    protected bool shouldChase = true;
    protected Animator animator;
    protected bool animatingRun;
    protected UnitRotator rotator;

    protected virtual void Awake() {
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }

    public void newTarget(ShootableTarget target) {
        if (target != null) {
            startChasing(target);
        } else {
            stopChasing();
        }
    }

    protected virtual void FixedUpdate() {
        // Both moveToTarget and checkState read target, so isChasing must come first; it also
        // clears a target that has since been destroyed.
        if (isChasing()&&shouldChase) {
            if (!chasen) {
                moveToTarget();
            }
            checkState();
            checkRotation();
        }
    }

    protected virtual void moveToTarget() {
        if (transform.position.x < target.transform.position.x) {
            moveRight();
        }
        else {
            moveLeft();
        }
    }

    protected void moveRight() {
        // At the x limit the enemy halts and drops the run animation instead of going past maxX.
        if (transform.position.x >= maxX) {
            unsetRunningAnim();
            return;
        }
        setRunningAnim();
        // Moves runSpeed units per second; with runSpeed 4 and a 0.02 s fixed step, x grows by
        // 0.08 per step.
        setNewX(transform.position.x + runSpeed * Time.fixedDeltaTime);
    }

    protected void moveLeft() {
        if (transform.position.x <= minX) {
            unsetRunningAnim();
            return;
        }
        setRunningAnim();
        setNewX(transform.position.x - runSpeed * Time.fixedDeltaTime);
    }

    protected void setNewX(float x) {
        // z is always forced to 0.
        transform.position = new Vector3(x, transform.position.y, 0);
    }

    private void checkRotation() {
        if (transform.position.x < target.transform.position.x) {
            if (!rotator.isFacingRight()) {
                rotator.setFacingRight(true);
            }
        } else {
            if (rotator.isFacingRight()) {
                rotator.setFacingRight(false);
            }
        }
    }

    private void checkState() {
        float distance = Mathf.Abs(transform.position.x - target.transform.position.x);
        // Example: minDesiredDistance 3 and maxDesiredDistance 5; movement stops at a gap below 3
        // and resumes only above 5.
        if (!chasen && distance < minDesiredDistance) {
            chasen = true;
            unsetRunningAnim();
        } else if (chasen && distance > maxDesiredDistance) {
            chasen = false;
        }
    }

    private void stopChasing() {
        unsetRunningAnim();
        target = null;
        chasen = false;
        hasTarget = false;
    }

    private void startChasing(ShootableTarget target) {
        // The reference is cleared after disabling so that patrol is switched off only once and
        // never re-enabled here.
        if (movement != null) {
            movement.enabled = false;
            movement = null;
        }

        this.target = target;
        hasTarget = true;
        // Evaluating at once means a target that is already close does not trigger one running
        // step.
        checkState();
    }

    protected bool isChasing() {
        if (hasTarget) {
            // A Unity-destroyed target compares equal to null, which ends the chase and resets its
            // flags.
            if (target == null) {
                stopChasing();
                return false;
            }
            return true;
        }
        return false;
    }

    public virtual void onDie() {
        this.enabled = false;
    }

    public void onDieFinal() {
    }

    protected void setRunningAnim() {
        if (!animatingRun) {
            animatingRun = true;
            animator.SetBool("running", animatingRun);
        }
    }

    protected void unsetRunningAnim() {
        if (animatingRun) {
            animatingRun = false;
            animator.SetBool("running", animatingRun);
        }
    }
}
