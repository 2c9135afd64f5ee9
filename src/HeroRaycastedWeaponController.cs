/*
 * Laser weapon. Each shot switches the raycast beam on for laserDuration seconds. Each hit deals
 * damagePerSecond times the hit time, and initialise scales that rate by hero attack and the
 * weapon modifier.
 */
using UnityEngine;

public class HeroRaycastedWeaponController : CooldownedHeroWeaponController
{
	[SerializeField]
	private MonoBehaviour laser;
	[SerializeField]
	private float damagePerSecond;
	[SerializeField]
	private float laserDuration;

	private RaycastedBullet raycastedBullet;

	protected virtual void Awake(){
		// The serialized field must hold a RaycastedBullet, or this cast throws.
		raycastedBullet = (RaycastedBullet)laser;
	}

	protected virtual void Start(){
		stopRaycast();
		raycastedBullet.setHitListener(onLaserHit);
	}

	public override void initialise (Animator animator, UnitRecorder recorder, UnitRotator rotator)
	{
		base.initialise (animator, recorder, rotator);
		// The field is scaled in place, so each further call to initialise multiplies it again;
		// for example, 2 × 5 attack × 3.5 gives 35.
		damagePerSecond = damagePerSecond * heroDamage * WEAPON_DAMAGE_MODIFIER;
	}

	void onLaserHit(RaycastHit2D hit, float hitTime){
		newHealthCounter health = hit.collider.gameObject.GetComponent<newHealthCounter>();
		if (health != null)
		{
			health.getHit(damagePerSecond * hitTime);
		}
	}

	public override void shoot(bool on)
	{
		base.shoot(on);
	}

	public override void performShoot(){
		startRaycast();
		Invoke("stopRaycast", laserDuration);
	}

	public void startRaycast(){
		raycastedBullet.setShooting(true);
	}

	public void stopRaycast(){
		raycastedBullet.setShooting(false);
	}

	public override void onDie(){
		stopRaycast();
	}
	
}
