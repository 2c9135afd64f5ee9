/*
 * Passes aim, shoot and death calls to the weapon controller given through setWeapon. setWeapon
 * must run before Start, which initialises the weapon with this object's Animator, UnitRecorder
 * and UnitRotator.
 */
using UnityEngine;


public class HeroShootingBridgeController : MonoBehaviour, Dieable, Aimable, Shootable
{
    private HeroWeaponController weapon;
    private float aimAngle;

    public void setWeapon(HeroWeaponController weapon)
    {
        this.weapon = weapon;
    }

    private void Start()
    {
        weapon.initialise(GetComponent<Animator>(), GetComponent<UnitRecorder>(), GetComponent<UnitRotator>());
    }

    public void shoot(bool on)
    {
        weapon.shoot(on);
    }

    public void performShoot()
    {
        weapon.performShoot();
    }

    public void stopShootIfNotShooting ()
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
