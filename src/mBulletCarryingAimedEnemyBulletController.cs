/*
 * When this aimed bullet impacts, it releases a second bullet from its impact point.
 */
using UnityEngine;

public class mBulletCarryingAimedEnemyBulletController : mAimedEnemyBulletController
{
    [SerializeField]
    private mEnemyBulletController carriedBullet;

    protected override void impact()
    {
        base.impact();
        // The carried bullet is activated and launched from this bullet's transform, so it starts
        // where and how this one ended.
        carriedBullet.gameObject.SetActive(true);
        carriedBullet.initializeUnfriendlyBullet(transform);
    }
}
