/*
 * Shooting manager that, while shooting, turns the animator's aimingAngle toward the target at a
 * capped rate.
 */
using UnityEngine;

public class EnemyAimedShootingManager : EnemyShootingManager, Dieable
{

    private float currentAimAngle;
    [SerializeField]
    private float adjustAimSpeed = 1f;

    protected virtual void Start()
    {
        currentAimAngle = animator.GetFloat("aimingAngle");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (isShooting)
        {
            adjustAimAngle();
        }
    }

    private void adjustAimAngle()
    {
        Vector3 direction = currentTarget.transform.position - shootPlace.position;
        direction.z = 0;
        direction.Normalize();

        // Maps the direction to 0..180 degrees, mirrored for left and right. Pointing right or
        // left gives 90 and straight up gives 180. Straight down gives 0, because 270+90 is 360
        // and 360 minus 360 is 0.
        float angle = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg).eulerAngles.z + 90;
        if (angle > 180)
        {
            angle -= (angle - 180) * 2;
        }
        angle = Mathf.Abs(angle);

        // Dividing by 180 gives a 0..1 value that moves at most fixedDeltaTime*adjustAimSpeed per
        // step. At 0.02 s and speed 1, going from 0.5 to 1 takes 25 steps.
        currentAimAngle = Mathf.Clamp(angle / 180f,
            currentAimAngle - Time.fixedDeltaTime * adjustAimSpeed,
            currentAimAngle + Time.fixedDeltaTime * adjustAimSpeed);
        animator.SetFloat("aimingAngle", currentAimAngle);
    }

}
