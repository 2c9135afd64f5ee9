/*
 * Clone sniper shooting. Each shot passes the clone's running hit count to the bullet, and each
 * reported hit increments it, so later bullets get the range for more hits.
 */
using UnityEngine;


public class SniperCloneShootingController : CloneShootingManager
{

    int hits;
    private Animator animator;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
    }

    public override void performShoot()
    {
        
        SniperBulletController bullet =(SniperBulletController) bulletPool.getBullet();
        bullet.initializeSniperBullet(shootplace, hits, successfulHit);
    }

    private void successfulHit()
    {
        hits++;
    }

    public void minusAmmo()
    {

    }

    public void stopShootIfNotShooting()
    {
        animator.SetBool("shooting", false);
    }


}
