/*
 * Base for player-side bullets. Initialization copies the configured damage into finalDamage and
 * stores the damage flag. The first trigger contact damages the target's health counter, if the
 * bullet is allowed to, and then impacts.
 */
using UnityEngine;

public abstract class mFriendlyBulletController : BulletController
{
    [SerializeField]
    private float damage;
    protected float finalDamage;
    protected bool doesDamage;

    public virtual void initializeFriendlyBullet(Transform start, bool doesDamage)
    {
        base.initialize(start);
        finalDamage = damage;
        this.doesDamage = doesDamage;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Once impacted, a bullet ignores further contacts, so it cannot hit twice.
        if (impacted)
            return;

        if (doesDamage)
        {
            damageTarget(other.gameObject);
        }
        impact();
    }

    protected virtual void damageTarget(GameObject target)
    {
        mHealthCounter healthCounter = target.GetComponent<mHealthCounter>();
        if (healthCounter != null)
        {
            healthCounter.getHit(finalDamage);
        }
    }

    public virtual void modifyBulletDamage(float modifier)
    {
        // Scales both values, so the change lasts through re-initialization. For example, damage
        // 10 scaled by 1.5 gives 15, a halve then makes finalDamage 7.5, and the next
        // initialization restores 15.
        damage *= modifier;
        finalDamage *= modifier;
    }

    public virtual void halveDamage()
    {
        finalDamage /= 2;
    }
}
