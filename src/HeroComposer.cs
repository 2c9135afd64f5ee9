/*
 * Builds the current hero from saved progress by passing each chosen part to its part controller.
 * In game, it also sets the weapon's animator, shooting bridge and optional body bridge. Otherwise
 * it replaces the Animator component with a fresh one.
 */
using UnityEngine;
using System.Collections;

public class HeroComposer : MonoBehaviour
{

	[SerializeField]
	private HeroLegspartController legs;
	[SerializeField]
	private HeadBodypartController head;
	[SerializeField]
	private BodyBodypartController body;
	[SerializeField]
	private WeaponBodyPartController weapon;
	
	
	public void composeHero(bool ingame = false)
    {
		Hero hero = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero();
		
		legs.composeLegs(hero.Legs);
		head.composeHead(hero.Head);
		GameObject spawnedBody = body.composeBody(hero.Body);
		GameObject spawnedWeapon = weapon.composeWeapon(hero.Weapon);
		
		if (ingame) {
			GetComponent<Animator> ().runtimeAnimatorController = hero.Weapon.getAnimator ();
			GetComponent<HeroShootingBridgeController> ().setWeapon (spawnedWeapon.GetComponent <HeroWeaponController> ());
			if (GetComponent<HeroBodyBridgeController>() != null) {
				GetComponent<HeroBodyBridgeController>().initialiseBody (hero.Body, spawnedBody, hero.Weapon.getCanAim (), hero.Weapon.hasCooldown());
			}
		}else {
			StartCoroutine (addAnimatorComponent (hero));
		}
    }

	private IEnumerator addAnimatorComponent (Hero hero) {
		Animator anim = GetComponent <Animator>();
		if (anim != null) {
			Destroy(anim);
		}
		anim = null;

		// Destroy only takes effect later in the frame, so the loop waits frame by frame. A new
		// Animator is added only once no Animator is left on the object.
		while (anim == null) {
			yield return 0;
			if (GetComponent <Animator> () == null) {
				anim = gameObject.AddComponent <Animator>();
			}
		}

		anim.runtimeAnimatorController = hero.Weapon.getAnimator();
	}
}
