/*
 * A melee-manager variant whose charge and discharge overrides turn a raycast laser off and on.
 * The laser starts off, and each hit deals damagePerSecond times the hit duration to any
 * mHealthCounter on the struck object.
 */
using UnityEngine;

public class mAndroidEnemyShootingController : mEnemyMeeleeManager
{
    [SerializeField]
    MonoBehaviour laser;
    [SerializeField]
    float damagePerSecond;
    RaycastedBullet raycastedBullet;
    protected override void Awake()
    {
        // base.Awake runs first so the inherited setup is complete before the laser cast.
        base.Awake();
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
            // Example: damagePerSecond 10 and hitTime 0.1 deal 1.
            health.getHit(damagePerSecond * hitTime);
        }
    }

    public void startRaycast()
    {
        raycastedBullet.setShooting(true);
    }

    public void stopRaycast()
    {
        raycastedBullet.setShooting(false);
    }

	public override void charge()
	{
		stopRaycast();
	}

	public override void discharge()
	{
		startRaycast();
	}
}
