/*
 * Chaser that backs away along x when its target comes closer than runAwayDistance. It returns to
 * normal chasing once the gap is more than 1.1 times that distance.
 */
using UnityEngine;

public class EnemyDistanceKeepingUnitChasing : EnemyUnitChasing {

    [SerializeField]
    [Range(0.5f, 25)]
    private float runAwayDistance;

    private bool runningAway;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // True when chasing and not yet fleeing, and either chasen is set or shouldChase is clear.
        if (isChasing() && !runningAway && chasen || isChasing() && !runningAway && !shouldChase)
        {
            checkMinimalDistance();
        }
        else if(runningAway)
        {
            moveAway();
        }
    }

    private void checkMinimalDistance()
    {
        float distance = target.transform.position.x - transform.position.x;
        if (Mathf.Abs(distance) < runAwayDistance)
        {
            runningAway = true;
        }
    }

    private void moveAway()
    {
        // The 10% margin keeps the unit from flipping state each step. With runAwayDistance 4, it
        // flees inside 4 and stops fleeing past 4.4.
        if (!isChasing() || Mathf.Abs(target.transform.position.x - transform.position.x) > runAwayDistance * 1.1f)
        {
            runningAway = false;
            unsetRunningAnim();
            return;
        }
        // Moves toward the side opposite the target.
        if (target.transform.position.x > transform.position.x)
        {
            moveLeft();
        }
        else
        {
            moveRight();
        }
    }


}
