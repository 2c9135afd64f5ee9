/*
 * Flying movement where the jump input drives a fuel-limited upward thrust. Each fixed step
 * calculateFuel either thrusts and burns fuel (while jumping or while vertical speed is below
 * minimalSpeed) or refuels on the ground, and the fuel level is shown in the UI. Horizontal
 * running is blocked on the ground, and the ground state is mirrored to the animator and recorder.
 */
using UnityEngine;

public class mHelicopterMovement : mUnitMovement
{
    private bool isOnGround;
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

    protected override void Awake()
    {
        base.Awake();
        // Fuel is a fraction of a full tank from 0 to 1, starting full.
        currentFuel = 1;
    }

    protected override void FixedUpdate()
    {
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
        else
        {
            base.setRunning();
        }
    }

    private void flyUp()
    {
        // No thrust within one unit of the camera's top bound or when rising faster than
        // maximalSpeed.
        if (transform.position.y > CameraController.instance.getTopBound()- 1 || body.velocity.y > maximalSpeed)
            return;
        float forceAmount = jetPower * Time.fixedDeltaTime * 30;
        float divider = 1;
        // Above 0.5 upward speed the thrust is divided by speed/5 once that exceeds 1, e.g. at
        // speed 10 only half the force is applied.
        if (body.velocity.y > 0.5f)
        {
            divider = body.velocity.y / 5;
            if (divider < 1)
                divider = 1;
        }
        body.AddForce(new Vector2(0, forceAmount / divider));
        // Burn per step is 30*fixedDeltaTime over fuelCapacity*60, e.g. fuelCapacity 2 with a 0.02
        // step burns 0.6/120 = 0.005, so a full tank lasts about 2 * fuelCapacity seconds of
        // thrust.
        currentFuel -= forceAmount / jetPower / (fuelCapacity * 60);
    }

    protected override void startJumping(bool on)
    {
        // Only the flag is stored; the thrust itself is applied by calculateFuel.
        jumping = on;
    }

    private void calculateFuel()
    {
        if (jumping || body.velocity.y < minimalSpeed)
        {
            if (currentFuel <= 0)
            {
                // With an empty tank jumping is cleared and no thrust is applied until fuel is
                // regained on the ground.
                startJumping(false);
            }
            else
            {
                flyUp();
            }
        }
        else if (isOnGround)
        {
            // A refill from empty to full takes refuelTime seconds, capped at 1.
            currentFuel += Time.fixedDeltaTime / refuelTime;
            if (currentFuel > 1)
            {
                currentFuel = 1;
            }
        }
        mUiManager.instance.getUnitControl().showChargeLevel(currentFuel);
    }

    private void checkGroundAnim()
    {
        if (groundChecker.isOnGround() != (isOnGround))
        {
            setanimatingOnGround();
        }
    }

    private void setanimatingOnGround()
    {
        isOnGround = groundChecker.isOnGround();
        animator.SetBool("onground", isOnGround);
        if (hasAuthority())
        {
            recorder.recordBoolAnimation(UnitBoolAnimationRecord.ONGROUND, isOnGround);
        }
    }
}
