/*
 * Clone version of the sniper: each shot fires a half-damage sniper bullet whose range depends on
 * a hit count this clone keeps locally, which the bullet's callback increments.
 */
using UnityEngine;

public class mSniperCloneShootingController : mCloneShootingManager
{

	// Private fields

	private int hits;
	private Animator animator;

	

	// Methods

	protected override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
	}

	public override void performShoot()
	{
		mSniperBulletController bullet = (mSniperBulletController)bulletPool.getBullet();
		bullet.initializeSniperBullet(shootplace, true, hits, successfulHit);
		bullet.halveDamage();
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
