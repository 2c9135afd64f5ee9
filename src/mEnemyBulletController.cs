/*
 * This base class for enemy bullets damages whatever mHealthCounter it touches and then impacts.
 * The impacted flag makes any later trigger contacts do nothing.
 */
using UnityEngine;

public abstract class mEnemyBulletController : BulletController
{
    [SerializeField]
    protected int damage;

    public virtual void initializeUnfriendlyBullet(Transform start)
    {
        base.initialize(start);
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if(impacted)
        {
            return;
        }
        // Colliders without a health counter still cause impact, so walls or other objects stop
        // the bullet without taking damage.
        mHealthCounter otherHealthCounter = other.gameObject.GetComponent<mHealthCounter>();
        if(otherHealthCounter != null)
        {
            otherHealthCounter.getHit(damage);
        }
        impact();
    }
}
