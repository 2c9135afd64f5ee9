/*
 * Gives the player's juggernaut a second gun with its own bullet pool; performShootTwo fires from
 * secondShootplace, and only the owning peer's bullets deal damage.
 */
using UnityEngine;

public class mJuggernautShootingController : mUnitShootingManager
{

	// Private fields

	[SerializeField]
	private Transform secondShootplace;
	[SerializeField]
	private mAimedFriendlyBulletController secondBulletPrefab;

	private BulletPool<mFriendlyBulletController> secondBulletPool;


	protected override void Awake()
	{
		base.Awake();
		secondBulletPool = new BulletPool<mFriendlyBulletController>(secondBulletPrefab, null);
	}





	// Methods

	public void performShootTwo()
	{
		secondBulletPool.getBullet().initializeFriendlyBullet(secondShootplace, hasAuthority());
	}



}
