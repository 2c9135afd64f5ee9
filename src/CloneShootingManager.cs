/*
 * Fires pooled bullets. The pool is built from the prefab in Awake, and each performShoot takes a
 * free bullet and starts it at the shoot place's position and rotation.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class CloneShootingManager : MonoBehaviour {

	[SerializeField]
    protected Transform shootplace;
	
	[SerializeField]
	protected UnitBulletController bulletPrefab;

	protected BulletPool<UnitBulletController> bulletPool;

	protected virtual void Awake() {
		bulletPool = new BulletPool<UnitBulletController>(bulletPrefab);
	}

	public virtual void performShoot() {
		UnitBulletController bullet = bulletPool.getBullet();
		bullet.initializeUnitBullet(shootplace);		
	}
	
}
