/*
 * Fires a laser as a special ability: doSpecialAbility turns the laser and its sound on, and
 * stopLaser turns both off again after laserDuration seconds. While the laser is on, each hit it
 * reports deals damagePerSecond times the reported hit time.
 */
using UnityEngine;

public class BellyBlasterController : HeroBodyController , Speciable
{
    [SerializeField]
    private LaserBullet laser;
    [SerializeField]
    private AudioSource laserAudio;
    [SerializeField]
    private float damagePerSecond;
    [SerializeField]
    private float laserDuration;
	


	protected virtual void Start()
	{
        stopLaser();
		laser.setHitListener(onLaserHit);
	}

    public void doSpecialAbility()
    {
        laser.setShooting(true);
        laserAudio.enabled = true;
		// Invoke looks the method up by its name string, so renaming stopLaser silently stops the
		// shutoff.
		Invoke("stopLaser", laserDuration);
    }

    void onLaserHit(RaycastHit2D hit, float hitTime){
        newHealthCounter health = hit.collider.gameObject.GetComponent<newHealthCounter>();
        if (health != null)
        {
			health.getHit(damagePerSecond * hitTime);
        }
    }

    void stopLaser()
    {
        laser.setShooting(false);
        laserAudio.enabled = false;
    }
}
