/*
 * Turns the hero to face where it aims and eases the aiming animation toward the aimed angle while
 * shooting. setAim stores a signed target whose sign picks the facing. FixedUpdate moves the
 * unsigned current aim toward that target and records each change. Starting to shoot raises the
 * rotator's minimum turn priority to the aim level and records it. Stopping lowers it again and
 * resets the aim to the default.
 */
using UnityEngine;

public class HeroAimedWeaponController : HeroWeaponController
{

    [SerializeField]
    private float defaultAim = 0.25f;
    /// <summary>
    /// aimAngle is the signed target from input; currentAim is the unsigned value sent to the
    /// animator.
    /// </summary>
    protected float aimAngle;
    protected float currentAim;

    [SerializeField]
    private float aimSpeed;

    bool shooting;


    public override void initialise(Animator animator, UnitRecorder recorder, UnitRotator rotator)
    {
        base.initialise(animator, recorder, rotator);
        aimAngle = defaultAim;
        currentAim = defaultAim;
    }

    public override void setAim(float value)
    {
        aimAngle = value;
    }

    void checkRotation(bool right)
    {
        if (rotator.isFacingRight() != right)
        {
            rotator.setFacingRight(right, UnitRotator.aimPriority);
            recorder.recordRotatorState(right, UnitRotator.aimPriority);
        }
    }

    public override void shoot(bool on)
    {
        base.shoot(on);
        shooting = on;
        if (on) {
            rotator.setMinimalTurnPriority(UnitRotator.aimPriority);
            recorder.addRecord(new UnitRotatorMinPriorityRecord(GameTimeController.instance.getCurrentRoundTime(), UnitRotator.aimPriority));
        } else {
            rotator.setMinimalTurnPriority(UnitRotator.rotatePriority);
            recorder.addRecord(new UnitRotatorMinPriorityRecord(GameTimeController.instance.getCurrentRoundTime(), UnitRotator.rotatePriority));
            currentAim = defaultAim;
            setAim(currentAim);
        }
    }

    void setAimAngle(float angle) {
        animator.SetFloat("aimingAngle", Mathf.Abs(angle));
        recorder.recordFloatAnimation((short)AnimationType.AimingAngle, Mathf.Abs(angle));
    }

    protected virtual void FixedUpdate(){
    	if(shooting){

            // An angle of zero counts as facing right.
            checkRotation(aimAngle < 0 ? false : true);

            if (Mathf.Abs(aimAngle) != currentAim)
            {
                // aimSpeed is the fraction of the gap closed each step: at 0.2, a gap of 0.5
                // shrinks to 0.4. The aim snaps to the target once within 0.001, so the updates
                // stop.
                currentAim = Mathf.Lerp(currentAim, Mathf.Abs(aimAngle), aimSpeed);
                if (Mathf.Abs(Mathf.Abs(aimAngle) - currentAim) < 0.001f)
                {
                    currentAim = Mathf.Abs(aimAngle);
                }
                setAimAngle(currentAim);
            }
    	}
    }
}
