/*
 * This multi-bullet launches a fixed set of child bullets from one firing point.
 */
using UnityEngine;

public class mMultiEnemyBulletController : mEnemyBulletController
{
    [SerializeField]
    private mEnemyBulletController[] bullets;

    public override void initializeUnfriendlyBullet(Transform start)
    {
        base.initializeUnfriendlyBullet(start);
        foreach(mEnemyBulletController bullet in bullets)
        {
            bullet.gameObject.SetActive(true);
            // Only the position is copied from start, so each child keeps its own rotation and
            // flies in its own preset direction.
            bullet.transform.position = start.position;
            bullet.initializeUnfriendlyBullet(bullet.transform);
        }
        // deinitTimeout is inherited, and the deinitialize override simply defers to the base.
        Invoke("deinitialize", deinitTimeout);
    }

    protected override void deinitialize()
    {
        base.deinitialize();
    }
}
