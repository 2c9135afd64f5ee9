/*
 * Lets a clone fire friendly bullets from a pool at a set place. Every shot deals damage and is
 * halved.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mCloneShootingManager : MonoBehaviour
{
    [SerializeField]
    protected Transform shootplace;
    [SerializeField]
    private mFriendlyBulletController bulletPrefab;

    protected BulletPool<mFriendlyBulletController> bulletPool;

    protected virtual void Awake()
    {
        bulletPool = new BulletPool<mFriendlyBulletController>(bulletPrefab, null);
    }

    public virtual void performShoot()
    {
        mFriendlyBulletController bullet = bulletPool.getBullet();
        bullet.initializeFriendlyBullet(shootplace, true);
        // Called after initialization because initialization resets finalDamage. For example, a
        // configured damage of 10 hits for 5.
        bullet.halveDamage();
    }
}
