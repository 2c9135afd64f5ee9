/*
 * Patrols an enemy back and forth over walkDistance, waiting waitTime at each end, and stands
 * still while it has a target or after death. Each fixed step either advances positionHolder and
 * writes it to the transform or counts the wait, then the authoritative instance reports its
 * direction every refreshTime seconds with 'D' or 'A'. Receivers adopt a reported direction only
 * after snapCount disagreeing reports in a row, so one disagreeing report alone never flips them.
 * An 'R' message restarts the run in a given direction.
 */
using System;
using UnityEngine;

public class mEnemyUnitMovement : mNetworkBehaviour, mNewShootTargetListener, Dieable
{
    private Animator animator; // Animator
    private bool isAnimatingRun; // Is running animation set
    private UnitRotator rotator; // Rotator setting direction
    [SerializeField]
    private float walkDistance; // Default walk distance		
    [SerializeField]
    [Range(0.1f, 20)]
    private float walkSpeed; // Running speed		
    [SerializeField]
    [Range(0, 10)]
    private float waitTime; // Wait time on each side	
    private bool isWaiting; // Is waiting on the end of running
    private float currentWaitTime; // Current wait time
    private bool runningRight; // Is going right side
    private float startPosition; // Start running position      			
    private float destinationPosition; // Finish running position
    private Vector3 positionHolder; // Position holder
    private bool paused = true; // Is movement paused
    private bool isAttacking; // Is unit attacking
    private short currentSnapCount; // Current change direction snap count commited in a row
    private float currentRefreshTime; // Current refresh time
    private float refreshTime = 0.5f; // Refresh time change
    private short snapCount = 3; // Direction commited times in a row to change direction	 

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        rotator = GetComponent<UnitRotator>();
    }

    protected void Start()
    {
        positionHolder = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // A positive walkDistance starts to the right and zero or negative starts left; the
        // distance itself is taken as absolute either way.
        startRunning(walkDistance > 0);
    }

    protected void FixedUpdate()
    {
        // While paused or attacking, the refresh timer is not advanced either, so no direction
        // reports go out.
        if (paused || isAttacking)
        {
            setRunningAnim(false);
            return;
        }

        if (!isWaiting)
        {
            calculateRun();
        }
        else
        {
            calculateWaiting();
        }

        if (hasAuthority())
        {
            calculateRefresh();
        }
    }

    private void calculateRefresh()
    {
        currentRefreshTime += Time.fixedDeltaTime;
        // With refreshTime 0.5 a report goes out roughly every half second of patrolling, and the
        // timer restarts from zero after each one.
        if (currentRefreshTime > refreshTime)
        {
            currentRefreshTime = 0;
            refreshState();
        }
    }

    private void refreshState()
    {
        // Nothing is sent during a wait, so receivers' snap counters do not move then.
        if (isWaiting)
        {
            return;
        }
        if (runningRight)
        {
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('D'), false, false);
        }
        else
        {
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('A'), false, false);
        }
    }

    private void calculateWaiting()
    {
        setRunningAnim(false);
        currentWaitTime += Time.fixedDeltaTime;
        if (currentWaitTime > waitTime)
        {
            // After the wait the unit turns around, measuring the new leg from wherever the
            // transform now is.
            startRunning(!runningRight);
        }
    }

    private void calculateRun()
    {
        setRunningAnim(true);
        if (runningRight)
        {
            positionHolder.x += walkSpeed * Time.fixedDeltaTime;
            // Overshoot is clamped: stopRunning snaps positionHolder to the destination before it
            // is written to the transform.
            if (positionHolder.x > destinationPosition)
            {
                stopRunning();
            }
        }
        else
        {
            positionHolder.x -= walkSpeed * Time.fixedDeltaTime;
            if (positionHolder.x < destinationPosition)
            {
                stopRunning();
            }
        }
        // The whole transform is overwritten from positionHolder, so y and z stay at the values
        // captured in Start.
        transform.position = positionHolder;
    }

    private void stopRunning()
    {
        positionHolder.x = destinationPosition;
        isWaiting = true;
    }

    private void setRunningAnim(bool on)
    {
        if (on != isAnimatingRun)
        {
            isAnimatingRun = on;
            animator.SetBool("running", on);
        }
    }

    private void startRunning(bool right)
    {
        paused = false;
        currentWaitTime = 0;
        isWaiting = false;
        runningRight = right;
        rotator.setFacingRight(runningRight, UnitRotator.rotatePriority);
        startPosition = transform.position.x;
        if (right)
        {
            // E.g. at x 2 with walkDistance 3, running right targets 5 and running left targets
            // -1.
            destinationPosition = startPosition + Mathf.Abs(walkDistance);
        }
        else
        {
            destinationPosition = startPosition - Mathf.Abs(walkDistance);
        }
    }

    public void onDie()
    {
        paused = true;
    }

    public void onDieFinal()
    {

    }

    /// <summary>
    /// Any non-null target halts the patrol; clearing it resumes the patrol and turns the unit back
    /// to its run direction.
    /// </summary>
    public void newTarget(mShootingTarget target)
    {
        if (target == null)
        {
            isAttacking = false;
            rotator.setFacingRight(runningRight, UnitRotator.rotatePriority);
            return;
        }
        isAttacking = true;
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        char category = message.getCategory();
        switch (category)
        {
            case 'D':
                refreshRunning(true);
                break;
            case 'A':
                refreshRunning(false);
                break;
            case 'R': // run            
                // 'R' carries a boolean direction and restarts the run from the current position.
                startRunning(message.getNextBoolean());
                break;
        }
    }

    private void refreshRunning(bool right)
    {
        // An agreeing report resets the streak, so only snapCount disagreeing reports in a row
        // count, three with the default.
        if (runningRight == right)
        {
            currentSnapCount = 0;
            return;
        }
        currentSnapCount++;
        if (currentSnapCount >= snapCount)
        {
            currentSnapCount = 0;
            // At an end the unit simply starts running the reported way; mid-run it reverses by
            // swapping start and destination, keeping the same patrol segment.
            if (isWaiting)
            {
                startRunning(right);
            }
            else
            {
                runningRight = right;
                float pos = startPosition;
                startPosition = destinationPosition;
                destinationPosition = pos;
            }
        }
    }
}
