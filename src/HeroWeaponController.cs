/*
 * Base hero weapon. initialise stores the animator, recorder and rotator, reads the hero's total
 * attack and builds a bullet pool that raises each bullet's damage by that attack. shoot sets and
 * records the shooting flag, and performShoot fires one pooled bullet from shootplace.
 */
using UnityEngine;

public class HeroWeaponController : HeroBodyItemController, Dieable
{

	

	[SerializeField]
	protected Transform shootplace;
	[SerializeField]
	protected UnitBulletController bulletPrefab;

	protected BulletPool<UnitBulletController> bulletPool;

	protected Animator animator;
	protected UnitRecorder recorder;
	protected UnitRotator rotator;
	protected float heroDamage;

    /// <summary>
    /// Multiplied by hero attack to scale damage; an attack of 4 gives a factor of 14.
    /// </summary>
    protected const float WEAPON_DAMAGE_MODIFIER = 3.5f;

	public virtual void initialise(Animator animator, UnitRecorder recorder, UnitRotator rotator){
		this.animator = animator;
		this.recorder = recorder;
		this.rotator = rotator;
		heroDamage = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getTotalAttack();
		bulletPool = new BulletPool<UnitBulletController>(bulletPrefab , modifyBulletDamage);
	}

	void modifyBulletDamage(UnitBulletController bullet){
		bullet.modifyBulletDamage(WEAPON_DAMAGE_MODIFIER* heroDamage);
	}

	public virtual void shoot(bool on){
		animator.SetBool("shooting", on);
		// Nothing is recorded when no recorder was supplied.
		if(recorder != null){
			recorder.recordBoolAnimation((short)AnimationType.Shooting , on);
		}
	}

	public virtual void performShoot(){
		bulletPool.getBullet().initializeUnitBullet(shootplace);
	}

	public virtual void stopShootIfNotShooting(){
	}

	public virtual void setAim(float value){
	}

	public virtual void onDie(){
	}

	public virtual void onDieFinal(){
	}
    
}
