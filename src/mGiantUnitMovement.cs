/*
 * Movement for a giant unit that can be halted, jumps only from the ground, and shakes the camera
 * on landing and on stomps. performJump launches with jumpSpeed and stamps jumpTime; FixedUpdate
 * counts the jump as landed once the unit is on the ground, not stopped, more than 0.3 s past
 * takeoff and with zero vertical velocity. The authoritative instance gets the stronger shake and
 * the jump cooldown UI.
 */
using UnityEngine;

public class mGiantUnitMovement : mUnitMovement
{
    private bool stopped;
    private float jumpTime;
    [SerializeField]
    private float jumpCooldown;

    public void startMoving()
    {
        stopped = false;
    }

    public void stopMoving()
    {
        stopped = true;
    }

    protected override void setJumping()
    {

    }

    public override void jumpUp(bool on)
    {
        if (on)
        {
            // Only a press made on the ground reaches the base; releases are ignored here, and
            // FixedUpdate sends the release on landing.
            if (groundChecker.isOnGround())
            {
                base.jumpUp(on);
            }
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // The 0.3 s delay excludes the first moments after takeoff, when the unit can still be on
        // the ground.
        if (jumping && !stopped && groundChecker.isOnGround() && jumpTime + 0.3f < Time.timeSinceLevelLoad)
        {
            if (body.velocity.y == 0f)
            {
                jumping = false;
                base.jumpUp(false);
                if (hasAuthority())
                {
                    CameraController.instance.cameraShake(0.04f, transform.position, 1f);
                }
                else
                {
                    CameraController.instance.cameraShake(0.009f, transform.position, 1f);
                }
            }
        }
    }

    public bool isStopped()
    {
        return stopped;
    }

    public void performJump()
    {
        jumpTime = Time.timeSinceLevelLoad;
        jumping = true;
        body.velocity = new Vector2(body.velocity.x, jumpSpeed);
        if (hasAuthority())
        {
            mUiManager.instance.getUnitControl().showJumpCooldown(jumpCooldown);
        }
    }

    public void performStomp()
    {
        if (hasAuthority())
        {
            CameraController.instance.cameraShake(0.03f, transform.position, 0.75f);
        }
        else
        {
            CameraController.instance.cameraShake(0.005f, transform.position, 0.75f);
        }
    }

    protected override void setRunning()
    {
        // While stopped, horizontal velocity is zeroed and the base run handling is skipped.
        if (stopped)
        {
            if (body.velocity.x != 0)
                body.velocity = new Vector2(0, body.velocity.y);
            return;
        }
        base.setRunning();
    }
}
