/*
 * Moves a friendly bullet along its transform's right axis at a fixed speed. It impacts once it is
 * farther than maxDistance from the point where it was initialized.
 */
using UnityEngine;

public class mAimedFriendlyBulletController : mFriendlyBulletController
{
    [SerializeField]
    private float speed;
    [SerializeField]
    protected float maxDistance;

    private Vector3 startPlace;

    public override void initializeFriendlyBullet(Transform start, bool doesDamage)
    {
        base.initializeFriendlyBullet(start, doesDamage);
        Vector2 velo = new Vector2(transform.right.x, transform.right.y);
        velo *= speed;
        getBody().velocity = velo;
        // The distance check in checkMaxDistance measures from this point.
        startPlace = transform.position;
    }

    protected virtual void FixedUpdate()
    {
        if (impacted)
            return;

        checkMaxDistance();
    }

    protected virtual void checkMaxDistance()
    {
        // Measures straight-line distance in the XY plane only. For example, a bullet 3 to the
        // right and 4 up is at distance 5, and it impacts if maxDistance is below 5.
        float dist = Mathf.Pow(transform.position.x - startPlace.x, 2) + Mathf.Pow(transform.position.y - startPlace.y, 2);
        dist = Mathf.Sqrt(dist);
        
        if(dist > maxDistance)
        {
            impact();
        }
    }
}
