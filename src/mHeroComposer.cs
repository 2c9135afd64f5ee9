/*
 * Assembles a hero from its parts: builds legs, head, body and weapon, installs the weapon's
 * animator controller, then hands the spawned weapon and body objects to the shooting and body
 * bridge controllers. The body bridge is optional, and isPlayer is passed on to the weapon's
 * initialisation.
 */
using UnityEngine;

public class mHeroComposer : MonoBehaviour
{
    [SerializeField]
    private HeroLegspartController legs;
    [SerializeField]
    private HeadBodypartController head;
    [SerializeField]
    private mBodyBodypartController body;
    [SerializeField]
    private mWeaponBodyPartController weapon;
    [SerializeField]
    private bool isPlayer = true;

    public void composeHero(Hero hero)
    {
        legs.composeLegs(hero.Legs);
        head.composeHead(hero.Head);
        GameObject bodyObject = body.composeBody(hero.Body);
        GameObject weaponObject = weapon.composeWeapon(hero.Weapon);
        GetComponent<Animator>().runtimeAnimatorController = hero.Weapon.getAnimator();
        GetComponent<mHeroShootingBridgeController>().initialiseWeapon(weaponObject.GetComponent<mHeroWeaponController> (), hero, isPlayer);
        if (GetComponent<mHeroBodyBridgeController>() != null)
        {
            // The weapon's aiming and cooldown flags decide which control UI the body bridge
            // spawns.
            GetComponent<mHeroBodyBridgeController>().initialiseBody(hero.Body, bodyObject, hero.Weapon.getCanAim(), hero.Weapon.hasCooldown());
        }
    }
}
