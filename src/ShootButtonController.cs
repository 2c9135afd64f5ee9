/*
 * Picks one of four shoot controls from whether the weapon can aim and whether it has a cooldown.
 * It activates that control on a new copy of this prefab under the parent, binds callbacks and
 * returns the control. Only the two aimed controls get their callbacks bound here.
 */
using System;
using UnityEngine;

public class ShootButtonController : MonoBehaviour {

	[SerializeField]
	private GameObject plainShoot;
	[SerializeField]
	private GameObject shootCooldown;
	[SerializeField]
	private GameObject aimedShoot;
	[SerializeField]
	private GameObject aimedShootCooldown;

	Action<bool> onShoot;
	Action onShootOnce;

	public GameObject instantiateShootButton(RectTransform parent, bool canAim, bool cooldown, Action<bool> onShoot, Action onShootOnce, Action<float> onChangeAim ,Action<bool> enableJump){
		// Instantiate copies this component's own object, so it can be called on a loaded prefab;
		// each copy keeps its own callbacks.
		ShootButtonController toReturn = Instantiate(gameObject).GetComponent<ShootButtonController>();
		toReturn.gameObject.transform.SetParent(parent , false);
		toReturn.onShoot = onShoot;
		toReturn.onShootOnce = onShootOnce;
		if(canAim){
			if(cooldown){
				toReturn.aimedShootCooldown.SetActive(true);
				toReturn.aimedShootCooldown.GetComponent<CnControls.AimedCooldownJoystick>().bindOnShootOnce(toReturn.onShootOnce);
				toReturn.aimedShootCooldown.GetComponent<CnControls.AimedCooldownJoystick>().bindOnChangeAim(onChangeAim);
				return toReturn.aimedShootCooldown;
			}else{
				toReturn.aimedShoot.SetActive(true);
				toReturn.aimedShoot.GetComponent<CnControls.AimedJoystick>().bindOnShoot(toReturn.onShoot);
				toReturn.aimedShoot.GetComponent<CnControls.AimedJoystick>().bindOnChangeAim(onChangeAim);
                // A second shoot binding hides the jump button while the stick is held and shows
                // it again on release.
                toReturn.aimedShoot.GetComponent<CnControls.AimedJoystick>().bindOnShoot((on)=>{enableJump(!on);});
				return toReturn.aimedShoot;
			}
		}else{
			if(cooldown){
				toReturn.shootCooldown.SetActive(true);
				return toReturn.shootCooldown;
			}else{
				toReturn.plainShoot.SetActive(true);
				return toReturn.plainShoot;
			}
		}
	}

	public void shoot(bool on){
		onShoot(on);
	}

	public void shootOnce(){
		onShootOnce();
	}

}
