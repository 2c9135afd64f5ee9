/*
 * Each bullet flies in a straight line along its own right axis at a fixed speed. It impacts once
 * it has travelled more than maxDistance in the XY plane from where it was fired.
 */
using UnityEngine;

public class mAimedEnemyBulletController : mEnemyBulletController
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private float maxDistance;

    private Vector3 startPlace;

    public override void initializeUnfriendlyBullet(Transform start)
    {
        base.initializeUnfriendlyBullet(start);

        // The direction is read from the transform after the base initialize, and only x and y are
        // used because the body is 2D.
        Vector2 velVec = new Vector2(transform.right.x, transform.right.y);
        velVec *= speed;
        getBody().velocity = velVec;
        // This records the launch point that checkMaxDistance measures from; it is reset on every
        // initialize, so a pooled bullet starts its range again.
        startPlace = transform.position;
    }

    protected virtual void FixedUpdate()
    {
        if (impacted)
        {
            return;
        }

        checkMaxDistance();
    }

    protected virtual void checkMaxDistance()
    {
        // This is the planar Euclidean distance, and z is ignored. For example, with a start of
        // (0,0) and a position of (3,4), the distance is 5, so a maxDistance of 4 triggers impact.
        float distance = Mathf.Pow(transform.position.x - startPlace.x, 2) + Mathf.Pow(transform.position.y - startPlace.y, 2);
        distance = Mathf.Sqrt(distance);
        if(distance > maxDistance)
        {
            impact();
        }
    }
}
