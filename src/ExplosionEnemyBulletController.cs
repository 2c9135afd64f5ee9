/*
 * Short-lived bullet that damages whatever it touches for a few fixed steps and then ends.
 */
using UnityEngine;

public class ExplosionEnemyBulletController : EnemyBulletController
{

    private Collider2D collidr;

    private int currentFrameSpan;
    private bool hit;

    protected override void Awake()
    {
        base.Awake();
        collidr = GetComponent<Collider2D>();
    }

    public override void initializeEnemyBullet(Transform start)
    {
        base.initializeEnemyBullet(start);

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
        // The counter starts at 0 on init: steps 1 and 2 keep the bullet alive and step 3 ends it.
        // Any touch ends it on the next step.
        if(hit || currentFrameSpan > 2)
        {
            impact();
        }
    }

    /// <summary>
    /// Unlike the base bullet, trigger colliders count here, and a touch does not end the bullet at
    /// once, so several targets can be hit.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        if(impacted)
        {
            return;
        }
        hit = true;

        newHealthCounter oppHealth = other.gameObject.GetComponent<newHealthCounter>();

        if (oppHealth != null)
        {
            oppHealth.getHit(damage);
        }
    }

}
