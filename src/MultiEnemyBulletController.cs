/*
 * Launches each of its child bullets from the start position and deinitialises itself after
 * deinitTimeout.
 */
using UnityEngine;

public class MultiEnemyBulletController : EnemyBulletController
{
    [SerializeField]
    private EnemyBulletController[] bullets;

    public override void initializeEnemyBullet(Transform start)
    {
        base.initializeEnemyBullet(start);
        foreach (EnemyBulletController boolet in bullets)
        {
            boolet.gameObject.SetActive(true);
            boolet.transform.position = start.position;
            // Each child passes its own transform, so only the start position is copied and each
            // child keeps its own rotation.
            boolet.initializeEnemyBullet(boolet.transform);
        }
        Invoke("deinitialize", deinitTimeout);
    }

    protected override void deinitialize()
    {
        base.deinitialize();
    }
}
