/*
 * This explosion bullet lives for at most three fixed steps. It damages every health counter that
 * enters its trigger during that time. Unlike the base bullet, a contact does not end it at once;
 * it impacts on the next FixedUpdate after any hit.
 */
using UnityEngine;

public class mExplosionEnemyBulletController : mEnemyBulletController
{
    private Collider2D collidr;
    private int currentFrameSpan;
    private bool hit;

    protected override void Awake()
    {
        base.Awake();
        collidr = GetComponent<Collider2D>();
    }

    public override void initializeUnfriendlyBullet(Transform start)
    {
        base.initializeUnfriendlyBullet(start);
        // Both counters are reset on every initialize, since instances are reused from a pool.
        currentFrameSpan = 0;
        hit = false;
    }

    protected virtual void FixedUpdate()
    {
        if (impacted)
        {
            return;
        }

        currentFrameSpan++;
        // From a fresh start, the counter reaches 1, 2 and then 3, so impact happens on the third
        // step even if nothing was hit.
        if (hit || currentFrameSpan > 2)
        {
            impact();
        }
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        if (impacted)
        {
            return;
        }
        // The hit is only flagged here, so other colliders entering in the same step are damaged
        // too before the bullet impacts.
        hit = true;
        mHealthCounter otherHealthCounter = other.gameObject.GetComponent<mHealthCounter>();
        if (otherHealthCounter != null)
        {
            otherHealthCounter.getHit(damage);
        }
    }
}
