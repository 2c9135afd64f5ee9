/*
 * Moves an enemy horizontally toward its current shooting target within the minX..maxX bounds and
 * keeps it facing the target. A hysteresis between minDesiredDistance and maxDesiredDistance
 * decides when the unit stops running (chasen) and when it resumes. newTarget starts or stops the
 * chase; starting on the authoritative instance while the patrol component is still set sends 'S',
 * and receiving 'S' disables and drops that component. Subclasses override moveToTarget and onDie
 * and reuse target and positionHolder.
 */
using System;
using UnityEngine;

public class mEnemyUnitChasing : mNetworkBehaviour, mNewShootTargetListener, Dieable
{
    [SerializeField]
    private mEnemyUnitMovement movement;
    [SerializeField]
    [Range(0.5f, 20)]
    protected float minDesiredDistance; // Minimum distance used for desired distance reach
    [SerializeField]
    [Range(1, 25)]
    private float maxDesiredDistance;
    [SerializeField]
    protected float maxX;
    [SerializeField]
    protected float minX;
    [SerializeField]
    [Range(0.1f, 20)]
    protected float runSpeed;
    protected bool chasen; // Did the enemy reach its desired distance
    private bool hasTarget;
    protected mShootingTarget target;
    protected Animator animator;
    protected bool animatingRun = false;
    protected UnitRotator rotator;
    /// <summary>
    /// Scratch vector reused each step; subclasses read its x after moveToTarget.
    /// </summary>
    protected Vector3 positionHolder = new Vector3(0, 0, 0);

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }

    public void newTarget(mShootingTarget target)
    {
        if (target != null)
        {
            startChasing(target);
            return;
        }
        stopChasing();
    }

    protected virtual void FixedUpdate()
    {
        // isChasing also clears the chase state once the target compares as null, as a destroyed
        // Unity object does.
        if (isChasing())
        {
            // Movement pauses once the desired distance is reached, but state and facing are still
            // checked every step so the chase resumes when the target moves away.
            if (!chasen)
            {
                moveToTarget();
            }
            checkState();
            checkRotation();
        }
    }

    protected virtual void moveToTarget()
    {
        positionHolder = transform.position;
        if (transform.position.x < target.transform.position.x)
        {
            moveRight();
        }
        else
        {
            moveLeft();
        }
        // Only x is changed; y is re-read from the transform so the current height is kept.
        positionHolder.y = transform.position.y;
        transform.position = positionHolder;
    }

    protected void moveRight()
    {
        // At the bound positionHolder.x keeps the current x, so the unit stands still with the run
        // animation off.
        if (transform.position.x >= maxX)
        {
            unsetRunningAnim();
        }
        else
        {
            setRunningAnim();
            // The step is runSpeed per second, e.g. 4 * 0.02 = 0.08 units per fixed step.
            positionHolder.x = transform.position.x + runSpeed * Time.fixedDeltaTime;
        }
    }

    protected void moveLeft()
    {
        if (transform.position.x <= minX)
        {
            unsetRunningAnim();
        }
        else
        {
            setRunningAnim();
            positionHolder.x = transform.position.x - runSpeed * Time.fixedDeltaTime;
        }
    }

    private void checkRotation()
    {
        if (transform.position.x < target.transform.position.x)
        {
            if (!rotator.isFacingRight())
            {
                rotator.setFacingRight(true, UnitRotator.rotatePriority);
            }
        }
        else
        {
            if (rotator.isFacingRight())
            {
                rotator.setFacingRight(false, UnitRotator.rotatePriority);
            }
        }
    }

    /// <summary>
    /// Hysteresis: with min 3 and max 6, running stops below 3 units and restarts only above 6, so
    /// the unit does not toggle at one threshold.
    /// </summary>
    private void checkState()
    {
        // Only horizontal distance counts.
        float dist = Mathf.Abs(transform.position.x - target.transform.position.x);
        if (!chasen && dist < minDesiredDistance)
        {
            chasen = true;
            unsetRunningAnim();
        }
        else if (chasen && dist > maxDesiredDistance)
        {
            chasen = false;
        }
    }

    private void stopChasing()
    {
        unsetRunningAnim();
        target = null;
        chasen = false;
        hasTarget = false;
    }

    private void startChasing(mShootingTarget target)
    {
        if (movement != null && hasAuthority())
        {
            // Sent while the patrol component is still assigned, so patrol movement is switched
            // off where the message is received.
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S'), true, true);
        }
        this.target = target;
        hasTarget = true;
        // The immediate check lets a target already inside minDesiredDistance count as reached
        // before any step.
        checkState();
    }

    protected bool isChasing()
    {
        if (hasTarget)
        {
            if (target == null)
            {
                stopChasing();
                return false;
            }
            return true;
        }
        return false;
    }

    public virtual void onDie()
    {
        // A disabled component gets no FixedUpdate, so chasing halts on death.
        enabled = false;
    }

    public void onDieFinal()
    {

    }

    protected void setRunningAnim()
    {
        // The guard sends the animator bool only when the state changes.
        if (!animatingRun)
        {
            animatingRun = true;
            animator.SetBool("running", animatingRun);
        }
    }

    protected void unsetRunningAnim()
    {
        if (animatingRun)
        {
            animatingRun = false;
            animator.SetBool("running", animatingRun);
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        char category = message.getCategory();
        switch (category)
        {
            case 'S':
                if (movement != null)
                {
                    // Once the field is null, later chases on this instance send no further 'S'.
                    movement.enabled = false;
                    movement = null;
                }
                break;
        }
    }
}
