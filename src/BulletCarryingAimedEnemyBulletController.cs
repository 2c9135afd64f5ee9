/*
 * When this aimed bullet ends, it switches on its carried bullet and launches it from this
 * bullet's final transform.
 */
using UnityEngine;

public class BulletCarryingAimedEnemyBulletController : AimedEnemyBulletController
{

    [SerializeField]
    private EnemyBulletController carriedBullet;

    protected override void impact()
    {
        base.impact();

        carriedBullet.gameObject.SetActive(true);
        carriedBullet.initializeEnemyBullet(transform);
    }

}
