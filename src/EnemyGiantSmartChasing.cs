/*
 * Smart chaser whose jump is split in two: the inherited jump request only starts the jump
 * animation, and performJump does the real jump. stopMoving holds the unit in place, still facing
 * its target, until startMoving is called.
 */
using UnityEngine;

public class EnemyGiantSmartChasing : EnemySmartChasing {

    private bool stopped;

    private bool jumping;


    public void startMoving()
    {
        stopped = false;
    }

    public void stopMoving()
    {
        stopped = true;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (jumping)
        {
            // The jump counts as over when vertical velocity reads exactly zero.
            if (body.velocity.y == 0)
            {
                stopJumpingAnim();
                jumping = false;
            }
        }
    }

    protected override void chase()
    {
        if (!stopped)
        {
            base.chase();
        }
        else
        {
            stopRunning();
            turnToTarget();
        }
    }

    protected override void jump()
    {
        startJumpingAnim();
    }

    public void performJump()
    {
        base.jump();

        // Cancels any pending scheduled stopJumpingAnim, so the animation stays on until landing.
        CancelInvoke("stopJumpingAnim");
        jumping = true;
    }

    public void performStomp()
    {
        // Shakes the camera with strength 0.03 at this unit's position.
        CameraController.instance.cameraShake(0.03f, transform.position);
    }

}
