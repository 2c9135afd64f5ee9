/*
 * Keeps a unit's aim angle matched across the network. The side with authority applies the angle
 * to the animator at once, records it, and stores it in a synchronized value that has
 * sendAimRefreshMessage as its callback for sending 'A' messages. The other side stores each
 * received angle and eases its animator toward it on every physics step.
 */
using UnityEngine;

public class mAimedCooldownedShootingManager : mUnitCooldownedShootingManager, Aimable
{
    private mSynchronizedValue<float> aimAngle;
    private float currentAim;

    protected override void Awake()
    {
        base.Awake();
        // The synchronized value and the displayed aim both start at 0.5, so a remote copy shows
        // that angle until the first 'A' message arrives.
        aimAngle = new mSynchronizedValue<float>(0.5f, this, sendAimRefreshMessage, 0.25f, 3, false);
        currentAim = 0.5f;
    }

    public void setAim(float value)
    {
        setAimAngle(value);
        aimAngle.setValue(value);
    }

    private void sendAimRefreshMessage()
    {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('A').addFloats(aimAngle.getValue()), false, false);
    }

    private void setAimAngle(float angle)
    {
        animator.SetFloat("aimingAngle", angle);
        if (hasAuthority())
            recorder.recordFloatAnimation(UnitFloatAnimationRecord.AIMING, angle);
    }

    protected virtual void FixedUpdate()
    {
        if (!hasAuthority())
        {
            // Closes 6.6% of the remaining gap per step. For example, from 0.5 toward a target of
            // 1.0 the aim reaches 0.533 after one step, so the remote aim turns smoothly instead
            // of jumping.
            currentAim = Mathf.Lerp(currentAim, aimAngle.getValue(), 0.066f);
            setAimAngle(currentAim);
        }
    }


    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        base.receiveNetworkMessage(message);
        switch (message.getCategory())
        {
            case 'A':
                aimAngle.updateValue(message.getNextFloat());
                break;
        }
    }
}
