/*
 * Enemy-side second weapon. Awake creates a pool for the bullet prefab, and each performShootTwo
 * call takes one bullet and fires it from shootplace.
 */
using UnityEngine;

public class JuggernautEnemyShootingController : MonoBehaviour
{
    [SerializeField]
    private Transform shootplace;
    [SerializeField]
    private EnemyBulletController bulletPrefab;
    private BulletPool<EnemyBulletController> bulletPool;

    private void Awake()
    {
        bulletPool = new BulletPool<EnemyBulletController>(bulletPrefab);
    }

    public void performShootTwo()
    {
        bulletPool.getBullet().initializeEnemyBullet(shootplace);
    }
}
