/*
 * In this boss stage, the giant walks along x toward jumpPosition at speed units per second. It
 * faces the direction of travel with the running animation on. On arrival it snaps exactly to
 * jumpPosition and hands over to the next stage.
 */
using UnityEngine;

public class mGiantWalkingToJumpStageController : mBossStageController
{
    [SerializeField]
    private float jumpPosition;
    [SerializeField]
    private float speed;
    private bool walkingRight;

    public override void startStage()
    {
        enabled = true;
        walkingRight = isDirectionRight();
        GetComponent<UnitRotator>().setFacingRight(walkingRight);
        animator.SetBool("running", true);
    }

    private bool isDirectionRight()
    {
        // If the boss is already exactly at jumpPosition, the distance is 0 and it walks right.
        // moveRight then ends the stage on the next step.
        float distance = gameObject.transform.position.x - jumpPosition;
        if (distance > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    protected void FixedUpdate()
    {
        if(walkingRight)
        {
            moveRight();
        }
        else
        {
            moveLeft();
        }
    }

    private void moveRight()
    {
        // Each step moves speed × fixedDeltaTime and forces z to 0. From x=10 to a jumpPosition of
        // 4 at speed 2 with 0.02 s steps, that is 0.04 per step, or about 150 steps.
        transform.position = new Vector3(transform.position.x + Time.fixedDeltaTime * speed, transform.position.y, 0f);
        if (transform.position.x >= jumpPosition)
        {
            // Snapping removes any overshoot from the last step, so the boss ends exactly on
            // jumpPosition.
            transform.position = new Vector3(jumpPosition, transform.position.y, 0f);
            stopStage();
        }
    }

    private void moveLeft()
    {
        transform.position = new Vector3(transform.position.x - Time.fixedDeltaTime * speed, transform.position.y, 0f);
        if (transform.position.x <= jumpPosition)
        {
            transform.position = new Vector3(jumpPosition, transform.position.y, 0f);
            stopStage();
        }
    }

    protected override void stopStage()
    {
        animator.SetBool("running", false);
        enabled = false;
        base.stopStage();
    }
}
