/*
 * Player-side second weapon. After base setup, Awake pools the aimed second bullet prefab, and
 * performShootTwo fires one pooled bullet from the second shoot point.
 */
using UnityEngine;



public class JuggernautShootingController : UnitShootingManager
{

    [SerializeField]
    private Transform secondShootplace;
    [SerializeField]
    AimedUnitBulletController secondBulletPrefab;
    private BulletPool<UnitBulletController> secondBulletPool;

    protected override  void Awake()
    {
        base.Awake();
        secondBulletPool = new BulletPool<UnitBulletController>(secondBulletPrefab);
    }


    public void performShootTwo()
    {
        
        UnitBulletController bullet = secondBulletPool.getBullet();
        bullet.initializeUnitBullet(secondShootplace);
    }
}
