/*
 * This chasing enemy keeps its distance. When a chased target comes within runAwayDistance on x,
 * it moves away from the target until the gap exceeds 1.1 times that distance.
 */
using UnityEngine;

public class mEnemyDistanceKeepingUnitChasing : mEnemyUnitChasing
{
    [SerializeField, Range(0.5f, 20)]
    private float runAwayDistance;

    private bool runningAway;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Once runningAway is set, the else-branch takes over and no further range checks happen
        // until moveAway clears the flag.
        if (isChasing() && !runningAway && chasen)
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
        // The wider exit threshold prevents flickering. With a runAwayDistance of 5, fleeing
        // starts below 5 and stops only above 5.5, or when chasing ends.
        if(!isChasing() || Mathf.Abs(target.transform.position.x - transform.position.x) > runAwayDistance * 1.1f)
        {
            runningAway = false;
            unsetRunningAnim();
            return;
        }

        // positionHolder is seeded with the current position before the move calls and written
        // back to the transform afterwards.
        positionHolder.y = transform.position.y;
        positionHolder.x = transform.position.x;
        // The enemy moves in the direction opposite to the target: a target to the right makes it
        // move left.
        if (target.transform.position.x > transform.position.x)
        {
            moveLeft();
        }
        else
        {
            moveRight();
        }

        transform.position = positionHolder;
    }
}
