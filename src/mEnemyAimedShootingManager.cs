/*
 * While shooting, the component steers the animator's "aimingAngle" toward the target's direction.
 * Its rate of change is limited by adjustAimSpeed.
 */
using UnityEngine;

public class mEnemyAimedShootingManager : mEnemyBasicShootingManager, Dieable
{
    [SerializeField]
    private float adjustAimSpeed = 1;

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
        Vector3 difference = currentTarget.transform.position - shootPlace.position;
        difference.z = 0;
        difference.Normalize();
        // Atan2 gives a value from -180 to 180 degrees. Passing it through Quaternion.Euler maps
        // it to the range 0 to 360 before 90 is added.
        float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        float realRotZ = Quaternion.Euler(0, 0, rotZ).eulerAngles.z + 90;
        // Angles above 180 are reflected to 360 minus the angle. A target straight below (rotZ of
        // -90) becomes 360 and then 0, one straight above (90) stays at 180, and one to either
        // side gives 90. The aiming value is therefore 0 for down, 0.5 for horizontal and 1 for
        // up.
        if (realRotZ > 180)
        {
            realRotZ = realRotZ - (realRotZ - 180) * 2;
        }
        realRotZ = Mathf.Abs(realRotZ);
        float lastAnimatorValue = animator.GetFloat("aimingAngle");
        // The new value may move at most fixedDeltaTime × adjustAimSpeed from the last value per
        // step. With a step of 0.02 and a speed of 1, that is 0.02 per step, or about 25 steps
        // from horizontal to straight up.
        animator.SetFloat("aimingAngle", Mathf.Clamp(realRotZ / 180f, lastAnimatorValue - Time.fixedDeltaTime * adjustAimSpeed, lastAnimatorValue + Time.fixedDeltaTime * adjustAimSpeed));
    }
}
