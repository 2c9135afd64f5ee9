/*
 * Enemy sniper shooting that adds empty ammo and stop hooks to the aimed enemy shooting manager.
 */
using UnityEngine;

public class mSniperEnemyShootingController : mEnemyAimedShootingManager
{


	// Methods

	public void minusAmmo()
	{

	}

	public void stopShootIfNotShooting()
	{

	}
}
