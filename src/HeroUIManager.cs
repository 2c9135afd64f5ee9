/*
 * Hero control UI. setPlayerObject binds the player, loads the shoot-button prefab and wires
 * shooting, single shots, aiming and jump toggling into it. Each aim change is passed to every
 * registered Aimable.
 */
using UnityEngine;

public class HeroUIManager : UnitUIManager
{
	[SerializeField]
	private RectTransform shootContainer;

	private GameObject cooldownShootButton;

    [SerializeField]
    private GameObject jumpButt;

	public void changeAim(float aimAngle){
		foreach(Aimable a in aimables){
			a.setAim(aimAngle);
		}
	}

    public void enableJump(bool value){
        if (jumpButt != null) {
            jumpButt.SetActive(value);
        }
    }
		
	
	public override void showShootCooldown(float time)
	{
		// Works only after setPlayerObject was called with cooldown set to true; otherwise the
		// cooldown button field is unset.
		cooldownShootButton.GetComponent<ButtonCooldownController>().showCooldown(time);
	}


	public void setPlayerObject(GameObject player, bool canAim, bool cooldown){
		playerObject = player;
		registerInterfaces();
		GameObject shootButtons = Resources.Load<GameObject>("prefabs/ui/HeroShootButtons").GetComponent<ShootButtonController>()
			.instantiateShootButton(shootContainer, 
										canAim, 
										cooldown,
										shoot,
										shootOnce,
										changeAim,
                                        enableJump
		                                        );
        if (cooldown)
        {
            cooldownShootButton = shootButtons;
        }
	}


	
}
