/*
 * Splits into a configured group of child bullets. Starting it activates each child at the start
 * position with the same damage flag, and halving passes on to every child.
 */
using UnityEngine;

public class mMultiFriendlyBulletController : mFriendlyBulletController
{
    [SerializeField]
    private mFriendlyBulletController[] bullets;

    public override void initializeFriendlyBullet(Transform start, bool doesDamage)
    {
        base.initializeFriendlyBullet(start, doesDamage);
        foreach(mFriendlyBulletController bullet in bullets)
        {
            bullet.gameObject.SetActive(true);
            bullet.transform.position = start.position;
            // Each child is moved to the start position first and then starts from its own
            // transform rather than from start.
            bullet.initializeFriendlyBullet(bullet.transform, doesDamage);
        }
        // This carrier deinitializes itself after the inherited deinitTimeout.
        Invoke("deinitialize", deinitTimeout);
    }

    public override void halveDamage()
    {
        foreach(mFriendlyBulletController bullet in bullets)
        {
            bullet.halveDamage();
        }
    }

    protected override void deinitialize()
    {
        base.deinitialize();
    }
}
