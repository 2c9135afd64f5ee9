/*
 * Jetpack flight on top of UnitMovement: while jumping, fuel from 0 to 1 is burnt for upward force
 * until empty, which ends the jump; otherwise it refills, even in the air. Propulsion and grounded
 * states go to the animator and the recorder, and the charge level goes to the UI each step.
 */
using UnityEngine;

public class JetpackMovement : UnitMovement {
    
    [SerializeField]
    private float fuelCapacity;
    [SerializeField]
    private float jetPower;
    [SerializeField]
    private float refuelTime;

    private float currentFuel;

    private bool animatingOnGround = false;

    protected override void Awake() {
        base.Awake();
        currentFuel = 1f;
    }

    protected override void FixedUpdate() {
        base.FixedUpdate();
        calculateFuel();
        checkGroundAnim();
    }

    private void flyUp() {
        float force = jetPower * Time.fixedDeltaTime * 30;
        float velocityDim = 1;
        if(body.velocity.y> 0.5f) {
            // Damping example: at a climb speed of 10 the force is halved; speeds up to 5 keep the
            // full force.
            velocityDim = body.velocity.y/5f;
            if (velocityDim < 1) {
                velocityDim = 1;
            }
        }
        body.AddForce(new Vector2(0,force/velocityDim));
        // Fuel use ignores damping: 0.5/fuelCapacity per second, so a full tank gives
        // 2*fuelCapacity seconds of thrust.
        currentFuel -= (force/jetPower) / (fuelCapacity*60);
    }

    protected override void startJumping(bool on) {
        jumping = on;
        if (on) {
            setPropulsionAnim(1);
        }else {
            setPropulsionAnim(0);
        }
    }

    private void calculateFuel() {
        if (jumping) {
            if (currentFuel <= 0) {
                // An empty tank forces the jump off, which also drops the propulsion animation to
                // 0.
                startJumping(false);
            }else {
                flyUp();
            }
        }else {
            // Refills from empty to full in refuelTime seconds.
            currentFuel += Time.fixedDeltaTime / refuelTime;
            if (currentFuel > 1) {
                currentFuel = 1;
            }
        }
        BaseUiManager.instance.getUnitControl().showChargeLevel(currentFuel);
    }

    private void checkGroundAnim() {
        // Animator and recorder are touched only when the grounded state changes.
        if (groundChecker.isOnGround() != animatingOnGround) {
            setanimatingOnGround();
        }
    }

    private void setanimatingOnGround() {
        animatingOnGround = groundChecker.isOnGround();
        animator.SetBool("onground", animatingOnGround);
        recorder.recordBoolAnimation(Constants.RecordableAnimationsName.ON_GROUND, animatingOnGround);
    }

    private void setPropulsionAnim(float propulsion) {
        animator.SetFloat("propulsion", propulsion);
        recorder.recordFloatAnimation(Constants.RecordableAnimationsName.PROPULSION, propulsion);
    }
}
