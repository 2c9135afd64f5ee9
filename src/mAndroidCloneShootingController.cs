/*
 * Drives a laser for a clone: the serialized laser component is cast to RaycastedBullet on Awake
 * and kept off from Start. discharge switches it on and charge switches it off, and each reported
 * hit deals half the per-second damage, scaled by the hit time.
 */
using UnityEngine;

public class mAndroidCloneShootingController : MonoBehaviour
{
    [SerializeField] MonoBehaviour laser;
    [SerializeField] float damagePerSecond;
    RaycastedBullet raycastedBullet;
    protected void Awake()
    {
        // The cast throws InvalidCastException if the assigned component is not a RaycastedBullet.
        raycastedBullet = (RaycastedBullet)laser;
    }

    void Start()
    {
        stopRaycast();
        raycastedBullet.setHitListener(onLaserHit);
    }

    void onLaserHit(RaycastHit2D hit, float hitTime)
    {
        mHealthCounter health = hit.collider.gameObject.GetComponent<mHealthCounter>();
        if (health != null)
        {
            // Example: damagePerSecond 10 and hitTime 0.1 deal 10 * 0.1 * 0.5 = 0.5, which is half
            // of what the enemy variant deals for the same hit.
            health.getHit(damagePerSecond * hitTime * 0.5f);
        }
    }

    public void startRaycast ()
    {
        raycastedBullet.setShooting(true);
    }

    public void stopRaycast()
    {
        raycastedBullet.setShooting(false);
    }

	public void charge ()
	{
		stopRaycast();
	}

	public void discharge ()
	{
		startRaycast();
	}
}
