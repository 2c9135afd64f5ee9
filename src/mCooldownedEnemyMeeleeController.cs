/*
 * This melee variant repeats its attack trigger every cooldown seconds for as long as the base
 * manager reports a target.
 */
using UnityEngine;

public class mCooldownedEnemyMeeleeController : mEnemyMeeleeManager
{
    [SerializeField]
    private float cooldown;
    private bool attacking;
    private float lastShot;

    /// <summary>
    /// This replaces the base's "shooting" bool with a "shooting" trigger, and it stamps the time
    /// of each trigger.
    /// </summary>
    protected override void setAttacking(bool on)
    {
        attacking = on;
        if (on)
        {
            lastShot = Time.timeSinceLevelLoad;
            animator.SetTrigger("shooting");
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // With a cooldown of 1.5 and a first attack at t=10, the next trigger fires on the first
        // step after t=11.5.
        if(attacking && Time.timeSinceLevelLoad > lastShot + cooldown)
        {
            setAttacking(true);
        }
    }
}
