/*
 * Spawns the weapon item's co-op prefab under this body part, replacing any previous one, and
 * returns it named "weapons".
 */
using UnityEngine;

public class mWeaponBodyPartController : HeroBodypartController
{

	// Private fields

	private GameObject spawnedWeapon;



	// Methods

	public GameObject composeWeapon(WeaponItem weapon)
	{
		if (spawnedWeapon != null)
			Destroy(spawnedWeapon);

		spawnedWeapon = weapon.getCoopWeaponPrefab().createBodyItem(transform);
		spawnedWeapon.name = "weapons";
		return spawnedWeapon;
	}
}
