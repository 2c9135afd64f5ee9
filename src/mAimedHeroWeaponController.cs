/*
 * Aims a hero weapon by easing the animator's aiming angle toward a target angle while shooting,
 * and keeps that target in step across peers. The authoritative non-clone instance rebroadcasts
 * its aim on a backing-off schedule, other peers take it from 'a' messages, and every peer smooths
 * toward it in FixedUpdate. The sign of the target picks the facing side and its magnitude drives
 * the animation. Starting and stopping fire also raise or lower the rotator's minimal turn
 * priority and record that change.
 */
using UnityEngine;

public class mAimedHeroWeaponController : mHeroWeaponController
{
    [SerializeField]
    private float defaultAim = 0.25f;
    /// <summary>
    /// Target angle; a negative value means face left, and its absolute value is what the animation
    /// eases toward.
    /// </summary>
    protected float aimAngle;
    /// <summary>
    /// Smoothed magnitude that is fed to the animator and moved toward the absolute target each
    /// fixed step.
    /// </summary>
    protected float currentAim;
    [SerializeField]
    private float aimSpeed;
    private bool shooting;
    private float timeFromLastMessage;
    /// <summary>
    /// Wait before the next aim broadcast; it grows by 1.6x after each send and drops to 0.15 on a
    /// new aim, e.g. 0.15, 0.24, 0.384 seconds.
    /// </summary>
    private float currentRefreshTime = 1;

    public override void initialise(Hero hero, Animator animator, mUnitRecorder recorder, UnitRotator rotator, bool isClone)
    {
        base.initialise(hero, animator, recorder, rotator, isClone);
        aimAngle = defaultAim;
        currentAim = defaultAim;
    }

    public override void setAim(float value)
    {
        aimAngle = value;
        // Resetting the interval makes the owner broadcast a changed aim soon instead of after a
        // long backed-off wait.
        currentRefreshTime = 0.15f;
    }

    private void checkRotation(bool right)
    {
        if (rotator.isFacingRight() != right)
        {
            // The facing change is recorded too, so a replay turns the unit the same way.
            rotator.setFacingRight(right, UnitRotator.aimPriority);
            recorder.recordRotatorState(right, UnitRotator.aimPriority);
        }
    }

    public override void shoot(bool on)
    {
        base.shoot(on);
        shooting = on;
        if (on)
        {
            // While firing, the minimal turn priority is raised to 2, and the change is recorded
            // with the round time so the recorder can reproduce it.
            rotator.setMinimalTurnPriority(2);
            recorder.addRecord(new UnitRotatorMinPriorityRecord(GameTimeController.instance.getCurrentRoundTime(), 2));
        }
        else
        {
            rotator.setMinimalTurnPriority(1);
            recorder.addRecord(new UnitRotatorMinPriorityRecord(GameTimeController.instance.getCurrentRoundTime(), 1));
            // Releasing fire snaps the shown aim back to the default and makes it the target,
            // which also resets the broadcast interval.
            currentAim = defaultAim;
            setAim(currentAim);
        }
    }

    private void setAimAngle(float angle)
    {
        // Only the magnitude goes to the animator and recorder; the direction is carried by
        // facing.
        animator.SetFloat("aimingAngle", Mathf.Abs(angle));
        recorder.recordFloatAnimation(UnitFloatAnimationRecord.AIMING, Mathf.Abs(angle));
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!isClone && hasAuthority())
        {
            refreshAimState();
        }
        if (shooting)
        {
            // An angle of exactly zero counts as facing right.
            checkRotation(aimAngle < 0 ? false : true);
            if (Mathf.Abs(aimAngle) != currentAim)
            {
                // Lerp moves a fixed share of the remaining gap each step, e.g. with aimSpeed 0.2
                // from 0.25 toward 0.75 it reaches 0.35; the 0.001 snap ends the otherwise endless
                // approach.
                currentAim = Mathf.Lerp(currentAim, Mathf.Abs(aimAngle), aimSpeed);
                if (Mathf.Abs(Mathf.Abs(aimAngle) - currentAim) < 0.001f)
                {
                    currentAim = Mathf.Abs(aimAngle);
                }
                setAimAngle(currentAim);
            }
        }
    }

    private void refreshAimState()
    {
        timeFromLastMessage += Time.fixedDeltaTime;
        // Each send resets the timer and lengthens the next interval, so a steady aim is resent
        // less and less often.
        if (timeFromLastMessage > currentRefreshTime)
        {
            sendAimRefresh();
            currentRefreshTime *= 1.6f;
        }
    }

    private void sendAimRefresh()
    {
        timeFromLastMessage = 0;
        // The 'a' message carries the raw signed aimAngle, read back in receiveNetworkMessage.
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('a')
            .addFloats(new float[] { aimAngle }), false, false);
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        base.receiveNetworkMessage(message);
        char category = message.getCategory();
        switch (category)
        {
            case 'a':
                // Only the target is set here; FixedUpdate eases the shown aim toward it while
                // shooting.
                aimAngle = message.getNextFloat();
                break;
        }
    }
}
