/*
 * Fires a weapon as a single animation trigger; the authoritative non-clone also records it, tells
 * other peers with 's' and shows the cooldown in the UI. An incoming 's' calls shoot(true) again,
 * which plays the trigger there.
 */
using System;
using UnityEngine;

public class mCooldownedHeroWeapon : mHeroWeaponController
{
    [SerializeField]
    private float cooldown;

    public override void shoot(bool on)
    {
        // Releasing fire (on false) does nothing for this weapon.
        if (on)
        {
            animator.SetTrigger("shooting");
            if (!isClone)
            {
                if (hasAuthority())
                {
                    if (recorder != null)
                    {
                        recorder.recordTriggerAnimation(UnitTriggerAnimationRecord.SHOOTING);
                    }
                    sendNetworkBehaviourMessage(getBehaviourMessageBuilder('s'), false, false);
                    mUiManager.instance.getUnitControl().showShootCooldown(cooldown);
                }
            }
        }
    }

    /// <summary>
    /// This empty override leaves out the base class's fixed-step logic.
    /// </summary>
    protected override void FixedUpdate()
    {

    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        if (message.getCategory().Equals('s'))
        {
            shoot(true);
        }
    }
}
