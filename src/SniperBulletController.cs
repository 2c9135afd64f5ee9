/*
 * Sniper bullet whose range depends on the shooter's hit count. It reports hits on health counters
 * back through a callback.
 */
using UnityEngine;
using System;
public class SniperBulletController : AimedUnitBulletController
{
    [SerializeField]
    protected float earlyMaxDistance;
    [SerializeField]
    protected float lateMaxDistance;
    [SerializeField]
    private int hitsToMinRange;


    private Action targetHit;


    public void initializeSniperBullet(Transform start, int successfulHits, Action targetHit)
    {
        initializeUnitBullet(start);
        this.targetHit = targetHit;
        // Mathf.Lerp clamps the fraction. With hitsToMinRange 5 and 2 hits, the range is 40% of
        // the way to lateMaxDistance; 5 or more hits give lateMaxDistance.
        maxDistance = Mathf.Lerp(earlyMaxDistance, lateMaxDistance, (float)successfulHits / (float)hitsToMinRange);
    }

    protected override void damageTarget(GameObject target)
    {
        base.damageTarget(target);
        if (target.GetComponent<newHealthCounter>() != null)
        {
            targetHit();
        }
    }

}
