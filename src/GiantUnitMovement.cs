/*
 * Movement for the giant, built on UnitMovement, with a manual jump and a stop flag. performJump
 * sets the upward speed, marks jumping and shows the jump cooldown in the UI. FixedUpdate detects
 * landing and shakes the camera, and setRunning zeroes horizontal speed while stopped.
 */
using UnityEngine;

public class GiantUnitMovement : UnitMovement {

    private bool stopped = false;

    [SerializeField]
    private float jumpCooldown;

    private float jumpTime = 0;

    public void startMoving() {
        stopped = false;
    }

    public void stopMoving() {
        stopped = true;
    }

    /// <summary>
    /// Left empty so that the base class does not drive the jump state for this unit.
    /// </summary>
    protected override void setJumping() {
    }

    /// <summary>
    /// Only a press while grounded reaches the base; releases are ignored here and sent from
    /// FixedUpdate on landing instead.
    /// </summary>
    public override void jumpUp(bool on) {
        if (on)
        {
            if (groundChecker.isOnGround())
            {
                base.jumpUp(on);
            }
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (jumping && !stopped)
        {
            if (groundChecker.isOnGround())
            {
                // The 0.3 s guard stops the launch frame, still touching ground, from counting as
                // a landing; exactly zero vertical velocity is required as well.
                if ((jumpTime + 0.3f < Time.timeSinceLevelLoad) && body.velocity.y == 0)
                {
                    jumping = false;
                    base.jumpUp(false);
                    CameraController.instance.cameraShake(0.04f, transform.position, 1f);
                }
            }

        }
    }

    public bool isStopped() {
        return stopped;
    }

    public void performJump()
    {
        jumpTime = Time.timeSinceLevelLoad;
        jumping = true;
        body.velocity = new Vector2(body.velocity.x, jumpSpeed);

        BaseUiManager.instance.getUnitControl().showJumpCooldown(jumpCooldown);
    }

    /// <summary>
    /// Camera shake only; this method applies no other effect.
    /// </summary>
    public void performStomp() {
        CameraController.instance.cameraShake(0.03f, transform.position, 0.75f);
    }

    protected override void setRunning()
    {
        if (stopped)
        {
            // The velocity is written only when it differs, and vertical speed is kept so the
            // giant can still fall.
            if (body.velocity.x != 0)
            {
                body.velocity = new Vector2(0, body.velocity.y);
            }
        }
        else {
            base.setRunning();
        }
    }
}
