using UnityEngine;

/// <summary>
/// Helicopter flight on top of UnitMovement: thrust draws on a fuel level from 0 to 1, which
/// refills only on the ground and is shown in the UI each step. Thrust is applied while jumping,
/// and also whenever vertical speed falls below minimalSpeed. Grounded state drives the animator,
/// is recorded, and blocks horizontal movement.
/// </summary>
public class HelicopterMovement : UnitMovement {
    
    [SerializeField]
    private float fuelCapacity;
    [SerializeField]
    private float jetPower;
    [SerializeField]
    private float refuelTime;
    [SerializeField]
    private float minimalSpeed;
    [SerializeField]
    private float maximalSpeed;

    private float currentFuel;

    private bool isOnGround = false;

    protected override void Awake() {
        base.Awake();
        currentFuel = 1f;
    }

    protected override void FixedUpdate() {
        base.FixedUpdate();
        calculateFuel();
        checkGroundAnim();
    }

    protected override void setRunning()
    {
        if (isOnGround)
        {
            body.velocity = new Vector2(0, body.velocity.y);
        }
        else {
            base.setRunning();
        }
    }

    private void flyUp() {
        // No thrust within 1 unit of the camera's top bound or above maximalSpeed upward.
        if (transform.position.y > CameraController.instance.getTopBound() - 1f || body.velocity.y > maximalSpeed) {
            return;
        }
        float force = jetPower * Time.fixedDeltaTime * 30;
        float velocityDim = 1;
        // Damps thrust at high climb speed: at 10 units per second velocityDim is 2, halving the
        // force, while below 5 the ratio is clamped to 1.
        if (body.velocity.y > 0.5f)
        {
            velocityDim = body.velocity.y / 5f;
            if (velocityDim < 1)
            {
                velocityDim = 1;
            }
        }
        body.AddForce(new Vector2(0, force / velocityDim));
        // Fuel use ignores damping: each step uses fixedDeltaTime*30/(fuelCapacity*60), or
        // 0.5/fuelCapacity per second, so a full tank lasts 2*fuelCapacity seconds of thrust.
        currentFuel -= (force / jetPower) / (fuelCapacity * 60);
    }

    /// <summary>
    /// Only the flag is set; unlike the jetpack, no propulsion animation is set here.
    /// </summary>
    protected override void startJumping(bool on) {
        jumping = on;
    }

    private void calculateFuel() {
        if (jumping||body.velocity.y<minimalSpeed) {
            if (currentFuel <= 0) {
                startJumping(false);
            }else {
                flyUp();
            }
        }else if (isOnGround) {
            // Refills from empty to full in refuelTime seconds, and only while grounded.
            currentFuel += Time.fixedDeltaTime / refuelTime;
            if (currentFuel > 1) {
                currentFuel = 1;
            }
        }
        BaseUiManager.instance.getUnitControl().showChargeLevel(currentFuel);
    }

    private void checkGroundAnim() {
        if (groundChecker.isOnGround()!=isOnGround) {
            setanimatingOnGround();
        }
    }

    private void setanimatingOnGround() {
        isOnGround = groundChecker.isOnGround();
        animator.SetBool("onground", isOnGround);
        recorder.recordBoolAnimation(Constants.RecordableAnimationsName.ON_GROUND, isOnGround);
    }

}
