using UnityEngine;

// A co-op hero's part (body, weapon) that turns with its hero: when the hero's facing changes it
// flips itself and, on the owner's side, sends the new facing.
public abstract class mHeroController : mNetworkBehaviour
{
    [SerializeField]
    protected bool shouldUpdateFlip;

    // The hero's rotator; its object is the hero.
    protected UnitRotator controller;

    protected GameObject heroInstance;

    private bool facingLeft;

    protected void setHero(UnitRotator rotator)
    {
        controller = rotator;
        heroInstance = rotator.gameObject;
    }

    protected abstract void flip(bool facingLeft);

    protected abstract void setScreenXOffset(float offset);

    protected abstract float getScreenX();

    protected abstract void setFacingLeft(bool facing);

    protected virtual void Update()
    {
        bool left = !controller.isFacingRight();
        if (left == facingLeft)
        {
            return;
        }
        facingLeft = left;
        flip(left);
        if (hasAuthority())
        {
            setFacingLeft(left);
        }
    }
}
