/*
 * Replaces the weapon spawned under this transform, names the new one weapons and returns it to
 * the caller.
 */
using UnityEngine;

public class WeaponBodyPartController : HeroBodypartController
{
	private GameObject spawnedWeapon;
	
	public GameObject composeWeapon (WeaponItem weapon) {
		
		if (spawnedWeapon != null) {
			Destroy(spawnedWeapon);
		}
		
		spawnedWeapon = weapon.getWeaponPrefab ().createBodyItem (transform);
		
		spawnedWeapon.name = "weapons";
		return spawnedWeapon;
	}
}
