/*
 * The component chooses an enemy's current shooting target and passes every change to the
 * mNewShootTargetListener components on the same GameObject. The authority side picks and drops
 * targets and broadcasts the chosen index in 'T' messages. It resends that index at doubling
 * intervals after each change. Other sides apply received indexes, where -1 means no target. They
 * also seek locally and drop an out-of-range target only after a longer grace time.
 */
using UnityEngine;

public class mEnemyTargetSeeker : mNetworkBehaviour, Dieable
{
    [SerializeField]
    private float maxSeekDistance;
    [SerializeField]
    private float minSeekDistance;
    [SerializeField]
    private bool cumulateXYDistance;

    [SerializeField]
    private bool checkYDistance;
    [SerializeField]
    private float maxYDistance;

    private mShootingTarget currentTarget;
    /// <summary>
    /// This is the position in mCoopEnemyTargetsManager's target list. It is sent over the network
    /// and resolved on the receiving side through getTarget.
    /// </summary>
    private short currentTargetIndex;
    private mNewShootTargetListener[] newTargetListeners;

    private float currentRefreshTime;
    private float outOfDistanceTime;

    /// <summary>
    /// After a change the resend interval starts at 0.5 s. It then doubles after each resend,
    /// giving 0.5, 1, 2, 4 and so on. Before any change, the interval starts at 1 s.
    /// </summary>
    private float firstRefreshTime = 0.5f;
    private float refreshTime = 1f;

    protected override void Awake()
    {
        base.Awake();
        newTargetListeners = GetComponents<mNewShootTargetListener>();
    }

    private void Start()
    {
        newTargetListeners = GetComponents<mNewShootTargetListener>();
    }

    public void setCurrentTarget(mShootingTarget target)
    {
        // Setting the same target again is ignored, so listeners only hear real changes, and
        // received refresh messages for the current target cost nothing.
        if(currentTarget == target)
        {
            return;
        }
        currentTarget = target;
        foreach(mNewShootTargetListener targetListener in newTargetListeners)
        {
            targetListener.newTarget(target);
        }
    }

    private void sendTargetRefreshMessage()
    {
        if(currentTarget == null)
        {
            // No target is encoded as -1, which receiveNetworkMessage turns back into null.
            currentTargetIndex = -1;
        }
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('T').addShorts(new short[] { currentTargetIndex }), false, false);
    }

    protected void FixedUpdate()
    {
        if(currentTarget == null)
        {
            mShootingTarget seekedTarget = seekTarget();
            if(seekedTarget != null)
            {
                setCurrentTarget(seekedTarget);
                if (hasAuthority())
                {
                    sendTargetRefreshMessage();
                    resetRefreshing();
                }
            }
        } else
        {
            checkCurrentTargetValidness();
        }

        // The authority keeps calling refreshState even without a target, so a -1 is also resent
        // at growing intervals.
        if(hasAuthority())
        {
            refreshState();
        }
    }

    private void refreshState()
    {
        currentRefreshTime += Time.fixedDeltaTime;
        if(currentRefreshTime > refreshTime)
        {
            sendTargetRefreshMessage();
            currentRefreshTime = 0;
            // Doubling makes repeated resends rarer until the next change calls resetRefreshing.
            refreshTime *= 2;
        }
    }

    private void resetRefreshing()
    {
        refreshTime = firstRefreshTime;
        currentRefreshTime = 0;
    }

    private void checkCurrentTargetValidness()
    {
        if(!currentTarget.isActiveTarget())
        {
            setCurrentTarget(null);
            if (hasAuthority())
            {
                sendTargetRefreshMessage();
                resetRefreshing();
            }

            return;
        }

        // An in-range check resets the timer, so only a continuous time out of range counts.
        if(checkDistance(currentTarget))
        {
            outOfDistanceTime = 0;
        } else
        {
            outOfDistanceTime += Time.fixedDeltaTime;
            if(hasAuthority())
            {
                // The authority drops a target after 1 s out of range. Other sides wait 2 s, so
                // the authority's message normally arrives first.
                if(outOfDistanceTime > 1f)
                {
                    setCurrentTarget(null);
                    sendTargetRefreshMessage();
                    resetRefreshing();
                }
            }
            else
            {
                if(outOfDistanceTime > 2f)
                {
                    setCurrentTarget(null);
                }
            }
        }
    }

    private mShootingTarget seekTarget()
    {
        for(short i = 0; i < mCoopEnemyTargetsManager.instance.getTargets().Count; i++)
        {
            if(mCoopEnemyTargetsManager.instance.getTargets()[i].isActiveTarget() && checkDistance(mCoopEnemyTargetsManager.instance.getTargets()[i]))
            {
                // The index is stored as a side effect so that sendTargetRefreshMessage can
                // broadcast it.
                currentTargetIndex = i;
                return mCoopEnemyTargetsManager.instance.getTargets()[i];
            }
        }
        return null;
    }

    private bool checkDistance(mShootingTarget target)
    {
        if (checkYDistance)
        {
            // The target's height is subtracted from the vertical gap, which lets taller targets
            // be reached from farther above or below.
            if (Mathf.Abs(transform.position.y - target.transform.position.y) - target.height > maxYDistance)
            {
                return false;
            }
        }

        // When cumulateXYDistance is set, maxSeekDistance is a Euclidean radius. Otherwise only
        // the x gap counts. For example, a target at (3,4) with a limit of 4 fails the radial
        // check but passes the x-only check.
        if (cumulateXYDistance)
        {
            if (Mathf.Sqrt(Mathf.Pow(transform.position.x - target.transform.position.x, 2) + Mathf.Pow(transform.position.y - target.transform.position.y, 2)) > maxSeekDistance)
            {
                return false;
            }
        } else if(Mathf.Abs(transform.position.x - target.transform.position.x) > maxSeekDistance)
        {
            return false;
        }
        return true;
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch(message.getCategory())
        {
            case 'T':
                currentTargetIndex = message.getNextShort();
                if (currentTargetIndex == -1)
                {
                    setCurrentTarget(null);
                }
                else
                {
                    setCurrentTarget(mCoopEnemyTargetsManager.instance.getTarget(currentTargetIndex));
                }
                break;
        }
    }

    public void onDie()
    {
        // Clearing the target first notifies listeners, so shooting components stop before the
        // seeker is disabled.
        setCurrentTarget(null);
        enabled = false;
    }

    public void onDieFinal()
    {
        //nothing
    }
}
