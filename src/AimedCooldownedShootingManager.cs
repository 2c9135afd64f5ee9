/*
 * Smooths a unit's aim toward the value last given to setAim. Every physics step it sends the
 * smoothed angle to the inherited animator and records it for playback.
 */
using UnityEngine;

public class AimedCooldownedShootingManager : UnitCooldownedShootingManager, Aimable {

    private float aimAngle;
    private float currentAim;

    protected override void Awake() {
        base.Awake();
        aimAngle = .5f;
        currentAim = .5f;
    }

    public void setAim(float value) {
        aimAngle = value;
    }

    private void setAimAngle(float angle) {
        animator.SetFloat("aimingAngle", angle);
        recorder.recordFloatAnimation((int) CachableFunctionCallbackType.SET_AIMING_ANGLE, angle);
    }

    protected virtual void FixedUpdate() {
        // Each step closes 6.6% of the remaining gap: going from .5 toward 1, the aim becomes .533
        // and then about .564.
        currentAim = Mathf.Lerp(currentAim, aimAngle, .066f);
        setAimAngle(currentAim);
    }
}
