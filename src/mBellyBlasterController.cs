/*
 * Gives a hero body a timed laser special ability: using it turns the laser and its sound on and
 * schedules stopLaser after laserDuration seconds. The authoritative instance tells other peers
 * with a 'B' message, which replays the ability there, and laser hits are turned into damage
 * scaled by the hit time.
 */
using System;
using UnityEngine;

public class mBellyBlasterController : mHeroBodyController, Speciable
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
        // The laser starts switched off, and the hit callback is registered once here.
        stopLaser();
        laser.setHitListener(onLaserHit);
    }

    public void doSpecialAbility()
    {
        laser.setShooting(true);
        laserAudio.enabled = true;
        // Invoke looks the method up by name, so renaming stopLaser would break the timed
        // shutdown.
        Invoke("stopLaser", laserDuration);
        if (hasAuthority())
        {
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('B'), false, false);
        }
    }

    private void onLaserHit(RaycastHit2D hit, float hitTime)
    {
        // Damage is applied only on a clone or the authoritative instance, and a clone deals half,
        // e.g. 10 per second over 0.1 s gives 1, or 0.5 from a clone.
        if (isClone || hasAuthority())
        {
            mHealthCounter healthCounter = hit.collider.gameObject.GetComponent<mHealthCounter>();
            if (healthCounter != null)
            {
                if (!isClone)
                {
                    healthCounter.getHit(damagePerSecond * hitTime);
                }
                else
                {
                    healthCounter.getHit(damagePerSecond * hitTime * 0.5f);
                }
            }
        }
    }

    private void stopLaser()
    {
        laser.setShooting(false);
        laserAudio.enabled = false;
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        // Only category 'B' is handled, and it replays the ability locally.
        if (message.getCategory().Equals('B'))
        {
            doSpecialAbility();
        }
    }
}
