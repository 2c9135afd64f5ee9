/*
 * Forwards the unit's dying, aiming and shooting calls to the hero weapon set in initialiseWeapon.
 * initialiseWeapon must run before Start, which passes the weapon this object's Animator, recorder
 * and rotator along with the clone flag.
 */
using UnityEngine;

public class mHeroShootingBridgeController : MonoBehaviour, Dieable, Aimable, Shootable
{

	// Private fields

	private mHeroWeaponController weapon;

	private Hero hero;

	private float aimAngle;

	private bool isClone;



	// Methods

	public void initialiseWeapon(mHeroWeaponController weapon, Hero hero, bool isPlayer)
	{
		this.weapon = weapon;
		this.hero = hero;
		// Any unit that is not the player is treated as a clone.
		isClone = !isPlayer;
	}

	private void Start()
	{
		weapon.initialise(hero, GetComponent<Animator>(), GetComponent<mUnitRecorder>(), GetComponent<UnitRotator>(), isClone);
	}

	public void shoot(bool on)
	{
		weapon.shoot(on);
	}
	public void performShoot()
	{
		weapon.performShoot();
	}

	public void stopShootIfNotShooting()
	{
		weapon.stopShootIfNotShooting();
	}

	public void setAim(float angle)
	{
		weapon.setAim(angle);
	}

	public void onDie()
	{
		weapon.onDie();
	}

	public void onDieFinal()
	{
		weapon.onDieFinal();
	}

}
