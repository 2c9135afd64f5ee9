/*
 * Adds a second weapon to clone shooting. After base setup, Awake builds a pool from the second
 * bullet prefab, and performShootTwo fires one pooled bullet from the second shoot point.
 */
using UnityEngine;



public class JuggernautCloneShootingController : CloneShootingManager
{

    [SerializeField]
    protected Transform secondShootplace;
    [SerializeField]
    UnitBulletController secondBulletPrefab;
    protected BulletPool<UnitBulletController> secondBulletPool;


    protected override void Awake()
    {
        base.Awake();
        secondBulletPool = new BulletPool<UnitBulletController>(secondBulletPrefab);

    }

    public virtual void performShootTwo()
    {
        UnitBulletController bullet = secondBulletPool.getBullet();
        bullet.initializeUnitBullet(secondShootplace);
    }



}
