/*
 * Adds a second gun to a juggernaut clone: a separate bullet pool fires from secondShootplace at
 * half damage.
 */
using UnityEngine;

public class mJuggernautCloneShootingController : mCloneShootingManager
{

	// Private fields

	[SerializeField]
	protected Transform secondShootplace;
	[SerializeField]
	private mFriendlyBulletController secondBulletPrefab;

	protected BulletPool<mFriendlyBulletController> secondBulletPool;



	protected override void Awake()
	{
		base.Awake();
		secondBulletPool = new BulletPool<mFriendlyBulletController>(secondBulletPrefab, null);
	}



	// Methods

	public virtual void performShootTwo()
	{
		mFriendlyBulletController bullet = secondBulletPool.getBullet();
		// Clone bullets always deal damage, and the halving is applied after initialization.
		bullet.initializeFriendlyBullet(secondShootplace, true);
		bullet.halveDamage();
	}

}
