/*
 * Turns a press into a one-shot shooting trigger that is recorded and starts the cooldown on the
 * UI; a release does nothing.
 */
using UnityEngine;

public class CooldownedHeroWeaponController : HeroWeaponController
{
	[SerializeField]
	private float cooldown;

	public override void shoot(bool 	on){

		if(on){
			animator.SetTrigger("shooting");
			recorder.recordTriggerAnimation((short)AnimationType.Shooting);
			BaseUiManager.instance.getUnitControl().showShootCooldown(cooldown);
		}
	}
}
