/*
 * Travels like an aimed bullet and, when it impacts, activates and fires a carried bullet from its
 * own transform with the same damage flag.
 */
using UnityEngine;

public class mBulletCarryingAimedFriendlyBulletController : mAimedFriendlyBulletController
{
    [SerializeField]
    private mFriendlyBulletController carriedBullet;

    private bool halvedDamage;

    protected override void impact()
    {
        base.impact();
        
        carriedBullet.gameObject.SetActive(true);
        carriedBullet.initializeFriendlyBullet(transform, doesDamage);
        // Halving must come after initialization, because initializeFriendlyBullet resets
        // finalDamage from the configured damage.
        if (halvedDamage)
            carriedBullet.halveDamage();
    }

    public override void halveDamage()
    {
        base.halveDamage();
        halvedDamage = true;
    }
}
