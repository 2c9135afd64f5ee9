/*
 * Fires through an animator trigger whenever it has a target and more than cooldown seconds have
 * passed since the last shot. Receiving a target only stores it.
 */
using UnityEngine;

public class CooldownedEnemyShootingController : EnemyShootingManager
{

    [SerializeField]
    private float cooldown;

    private bool attacking;
    private float lastShot;

    public override void newTarget(ShootableTarget target)
    {
        currentTarget = target;
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if(currentTarget != null && canAttack())
        {
            lastShot = Time.timeSinceLevelLoad;
            animator.SetTrigger("shooting");
        }
    }

    private bool canAttack()
    {
        // lastShot starts at 0. With a cooldown of 2, the first shot comes after 2 s of level
        // time, and later shots come more than 2 s apart.
        return lastShot + cooldown < Time.timeSinceLevelLoad;
    }
}
