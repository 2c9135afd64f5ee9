/*
 * Player sniper shooting that counts bullets reaching a health counter and feeds the count into
 * each new bullet's range. shoot(false) only clears the shooting animation flag instead of calling
 * the base stop.
 */
using UnityEngine;



public class SniperUnitShootingController : AimedCooldownedShootingManager {

    private ushort successfulHits;


    protected override void Awake()
    {
        base.Awake();
        successfulHits = 0;
    }

    public override void shoot(bool on)
    {
        if (on)
        {
            base.shoot(on);
        }
        else
        {
            animator.SetBool("shooting", false);
        }
    }

    public void stopShootIfNotShooting()
    {
        shoot(false);
    }

    public override void performShoot()
    {

        SniperBulletController bullet = (SniperBulletController)bulletPool.getBullet();
        bullet.initializeSniperBullet(shootplace, successfulHits, enemyHit);
    }

    private void enemyHit()
    {
        successfulHits++;
    }


    public void minusAmmo()
    {
        
    }
    
}
