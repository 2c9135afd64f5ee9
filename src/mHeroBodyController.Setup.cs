/*
 * Builds a co-op hero's body: createBodyItem clones this object under a parent at the serialized
 * offset, and initialiseBody points movement at the unit, clears isClone and binds the unit's
 * rotator for the facing code. Received network messages are ignored.
 */
using UnityEngine;

public partial class mHeroBodyController : mHeroController
{
    [SerializeField]
    private float offsetX;
    [SerializeField]
    private float offsetY;
    protected bool isClone = true;

    public GameObject createBodyItem(Transform parent)
    {
        GameObject obj = Instantiate(gameObject, parent);
        obj.transform.localPosition = new Vector3(offsetX, offsetY);
        return obj;
    }

    public virtual void initialiseBody(BodyItem item, GameObject unitObject, GroundChecker groundChecker)
    {
        GetComponent<mHeroUnitMovement>().setUnitObject(unitObject, groundChecker);
        isClone = false;
        // Until this runs, controller is null, so the base Update, when enabled, would throw.
        setHero(unitObject.GetComponent<UnitRotator>());
    }

    public void setMovementSpeed(float speed, float defaultHeroGenotypeSpeed)
    {
        GetComponent<mHeroUnitMovement>().setHeroSpeed(speed, defaultHeroGenotypeSpeed);
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        
    }
}
