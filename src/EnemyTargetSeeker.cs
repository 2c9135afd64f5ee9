/*
 * Picks a target for an enemy and tells its listeners. With no target, it takes the first active,
 * in-range entry from the shared targets list. With a target, it drops it at once if it becomes
 * inactive, or after it has stayed out of range for more than 1.25 s. Every change, including to
 * null, goes through setCurrentTarget, which notifies listeners only when the target actually
 * changes. Dying or stopSeeking clears the target and disables the component.
 */
using UnityEngine;

public class EnemyTargetSeeker : MonoBehaviour, Dieable
{
    [SerializeField]
    public float maxSeekDistance;
    [SerializeField]
    private float minSeekDistance;
    [SerializeField]
    private bool cumulateXYDistance;

    [SerializeField]
    private bool checkYDistance;
    [SerializeField]
    private float maxYDistance;
    [SerializeField]
    private float yDistanceOffset;

    /// <summary>
    /// Set in the inspector. Each entry must implement NewShootTargetListener, or the cast in Awake
    /// throws.
    /// </summary>
    [SerializeField]
    private MonoBehaviour[] listeners;
    private ShootableTarget currentTarget;
    private short currentTargetIndex;
    
    private NewShootTargetListener[] newTargetListeners;

    private float outOfDistanceTime;

    protected virtual void Awake()
    {
        newTargetListeners = new NewShootTargetListener[listeners.Length];
        for (int i = 0; i < listeners.Length; i++)
        {
            newTargetListeners[i] = (NewShootTargetListener)listeners[i];
        }
    }

    public void addNewTargetListener(NewShootTargetListener listener)
    {
        // Grows the array by one, copying the old listeners in order and appending the new one.
        NewShootTargetListener[] extendedList = new NewShootTargetListener[newTargetListeners.Length + 1];
        for (int i = 0; i < extendedList.Length - 1; i++)
        {
            extendedList[i] = newTargetListeners[i];
        }
        extendedList[extendedList.Length - 1] = listener;
        newTargetListeners = extendedList;
    }

    public void setCurrentTarget(ShootableTarget target)
    {
        // Setting the same target again notifies no one.
        if (this.currentTarget == target)
        {
            return;
        }
        this.currentTarget = target;
        foreach (NewShootTargetListener listener in newTargetListeners)
        {
            // Null entries are skipped.
            if (listener != null)
            {
                listener.newTarget(target);
            }
        }
    }

    protected void FixedUpdate()
    {
        if (currentTarget == null)
        {
            ShootableTarget newTarget = seekTarget();
            if(newTarget != null)
            {
                setCurrentTarget(newTarget);
            }
        }
        else
        {
            checkCurrentTargetValidness();
        }
    }

    private void checkCurrentTargetValidness()
    {
        if (!currentTarget.isActiveTarget())
        {
            setCurrentTarget(null);
            return;
        }

        if(checkDistance(currentTarget))
        {
            // Any step back in range resets the timer, so only continuous absence counts.
            outOfDistanceTime = 0;
        }
        else
        {
            outOfDistanceTime += Time.fixedDeltaTime;
            // At a 0.02 s step, the target is dropped on about the 63rd consecutive step out of
            // range.
            if(outOfDistanceTime > 1.25f)
            {
                setCurrentTarget(null);
            }
        }
        
    }

    private ShootableTarget seekTarget()
    {
        // Walks the list in order, so earlier entries win when several qualify.
        for(short i = 0; i < EnemyTargetsController.instance.getTargets().Count ; i++)
        { 
            if (EnemyTargetsController.instance.getTargets()[i].isActiveTarget() && checkDistance(EnemyTargetsController.instance.getTargets()[i]))
            {
                currentTargetIndex = i;
                return EnemyTargetsController.instance.getTargets()[i];
            }
        }
        return null;
    }

    private bool checkDistance(ShootableTarget target)
    {
        if(checkYDistance)
        {
            // Vertical gap measured from the offset point, minus the target's height. For example,
            // y 0, offset 1, target y 5 and height 2 give 2, which is rejected when maxYDistance
            // is 1.5.
            if (Mathf.Abs(transform.position.y + yDistanceOffset - target.transform.position.y) - target.height > maxYDistance)
            {
                return false;
            }
        }

        if (cumulateXYDistance)
        {
            // Straight-line distance without the y offset. minSeekDistance is not applied in this
            // mode.
            if (Mathf.Sqrt(Mathf.Pow(transform.position.x - target.transform.position.x, 2) + Mathf.Pow(transform.position.y - target.transform.position.y, 2)) > maxSeekDistance)
            {
                return false;
            }
        }
        else
        {
            // Horizontal band check: with min 2 and max 10, a gap of 1 or 11 fails and a gap of 5
            // passes.
            if (Mathf.Abs(transform.position.x - target.transform.position.x) > maxSeekDistance || 
                Mathf.Abs(transform.position.x - target.transform.position.x) < minSeekDistance)
            {
                return false;
            }
        }
        return true;
    }

    public void onDie()
    {
        stopSeeking();
    }

    public void onDieFinal()
    { }

    public void stopSeeking()
    {
        // Clearing the target first lets listeners stop shooting before the component switches
        // off.
        setCurrentTarget(null);
        enabled = false;
    }

    public void startSeeking()
    {
        enabled = true;
    }
}
