/*
 * Sniper version of the aimed weapon. Each shot takes a sniper bullet from the pool and gives it
 * the number of earlier enemy hits plus a callback that raises that number. When a cooldown is
 * set, pressing shoot also shows it on the UI.
 */
using UnityEngine;

public class HeroSniperRifleController : HeroAimedWeaponController
{
	
	[SerializeField]
	private float cooldown;

	private ushort successfulHits;

	public override void initialise (Animator animator, UnitRecorder recorder, UnitRotator rotator)
	{
		base.initialise (animator, recorder, rotator);
		successfulHits = 0;
	}

	public override void stopShootIfNotShooting(){
		animator.SetBool("aiming", false);
		shoot(false);
	}

	public override void shoot(bool on)
	{
		base.shoot(on);
		if(cooldown > 0 && on){
			BaseUiManager.instance.getUnitControl().showShootCooldown(cooldown);
		}
	}

	public override void performShoot(){
		SniperBulletController bullet = (SniperBulletController)bulletPool.getBullet();
		bullet.initializeSniperBullet(shootplace, successfulHits, enemyHit);
	}

	void enemyHit(){
		successfulHits++;
	}
}
