/*
 * Extends the smart chaser so that, once in range, the enemy backs off when the target is closer
 * than minXDistance instead of just standing still. It keeps facing the target either way.
 */
using UnityEngine;

public class EnemySmartDistanceKeepingChasing : EnemySmartChasing {

    [SerializeField]
    [Header("Distance keeping:")]
    private float minXDistance;

    protected override void chased() {
        if (shouldMoveAway()) {
            moveAway();
        } else {
            stopRunning();
        }
        turnToTarget();
    }

    protected virtual bool shouldMoveAway() {
        if (Mathf.Abs(target.transform.position.x - transform.position.x) < minXDistance) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs directly away from the target along x; base hysteresis resumes chasing if this carries
    /// it beyond desiredMaxXDistance.
    /// </summary>
    protected virtual void moveAway() {
        if (transform.position.x < target.transform.position.x) {
            runLeft();
        } else {
            runRight();
        }
    }

}
