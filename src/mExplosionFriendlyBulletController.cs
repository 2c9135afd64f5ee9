/*
 * An explosion that lasts a few physics steps. It damages every health counter that enters its
 * trigger and impacts on the step after its first contact, or on the third step if nothing was
 * hit.
 */
using UnityEngine;

public class mExplosionFriendlyBulletController : mFriendlyBulletController
{

    private Collider2D collidr;
    private int currentFrameSpan;
    private bool hit;
    

    protected override void Awake()
    {
        base.Awake();
        collidr = GetComponent<Collider2D>();
    }

    public override void initializeFriendlyBullet(Transform start, bool doesDamage)
    {
        base.initializeFriendlyBullet(start, doesDamage);
        currentFrameSpan = 0;
        hit = false;
    }

    protected virtual void FixedUpdate()
    {
        if (impacted)
            return;

        currentFrameSpan++;
        // The step count goes 1, 2, 3, so an explosion that hits nothing impacts on the third
        // step.
        if(hit || currentFrameSpan > 2)
        {
            impact();
        }
    }

    /// <summary>
    /// Replaces the base behaviour so that one contact does not end the explosion, and several
    /// targets can be hit before the next step.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        // A non-damaging explosion never sets hit, so it lasts its full number of steps.
        if (impacted || !doesDamage)
            return;

        hit = true;

        mHealthCounter target = other.gameObject.GetComponent<mHealthCounter>();
        if (target != null)
        {
            target.getHit(finalDamage);
        }
    }
}
