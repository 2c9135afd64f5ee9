/*
 * Base for hero bodies. initialiseBody hands the unit object and ground checker to the sibling
 * movement component, and setMovementSpeed passes speeds to that same component.
 */
using UnityEngine;

public class HeroBodyController : HeroBodyItemController
{

    public virtual void initialiseBody(BodyItem item, GameObject unitObject, GroundChecker groundChecker){
        GetComponent<HeroMovementController>().setUnitObject(unitObject, groundChecker);
    }

    public void setMovementSpeed(float speed, float defaultHeroGenotypeSpeed){
        GetComponent<HeroMovementController>().setHeroSpeed(speed , defaultHeroGenotypeSpeed);
    }

}
