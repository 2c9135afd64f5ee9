/*
 * Shield special ability: it makes the unit's health counter invulnerable and shows the shield
 * object, and stopShield undoes both after shieldDuration seconds. The health counter comes from
 * the unit object in initialiseBody; before that, only the visual shield is switched.
 */
using UnityEngine;

public class MKArmorHeroBodyController : HeroBodyController , Speciable
{
    private newHealthCounter healthCounter;
    [SerializeField]
    private float shieldDuration;
    [SerializeField]
    private GameObject forceShieldObject;
    
	public void doSpecialAbility()
	{
        if(healthCounter != null){
            healthCounter.setInvulnerable(true);
        }
        forceShieldObject.SetActive(true);
        Invoke("stopShield", shieldDuration);
    }

    

    void stopShield()
    {
        if (healthCounter != null)
        {
            healthCounter.setInvulnerable(false);
        }
        forceShieldObject.SetActive(false);
    }

    public override void initialiseBody(BodyItem item, GameObject unitObject, GroundChecker groundChecker)
    {
        base.initialiseBody(item, unitObject, groundChecker);
        healthCounter = unitObject.GetComponent<newHealthCounter>();
    }


}
