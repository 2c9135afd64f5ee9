/*
 * Base enemy bullet: it launches from a given transform and, on touching a non-trigger collider,
 * damages that object's health counter if it has one, then ends.
 */
using UnityEngine;

public abstract class EnemyBulletController : BulletController
{
    [SerializeField]
    protected int damage;

    public virtual void initializeEnemyBullet(Transform start)
    {
        base.initialize(start);
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger colliders are passed through, and a bullet that has already ended deals no more
        // damage.
        if (impacted || other.isTrigger)
        {
            return;
        }

        newHealthCounter oppHealth = other.gameObject.GetComponent<newHealthCounter>();

        if (oppHealth != null)
        {
            oppHealth.getHit(damage);
        }

        impact();
    }

}
