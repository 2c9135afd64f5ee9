/*
 * Fires an enemy juggernaut's second gun: performShootTwo takes a bullet from the pool built in
 * Awake and launches it as an unfriendly bullet from shootplace.
 */
using UnityEngine;

public class mJuggernautEnemyShootingController : MonoBehaviour
{

	// Private fields

	[SerializeField]
	private Transform shootplace;
	[SerializeField]
	private mEnemyBulletController bulletPrefab;

	private BulletPool<mEnemyBulletController> bulletPool;



	private void Awake()
	{
		bulletPool = new BulletPool<mEnemyBulletController>(bulletPrefab, null);
	}



	// Methods

	public void performShootTwo()
	{
		
		bulletPool.getBullet().initializeUnfriendlyBullet(shootplace);
	}


}
