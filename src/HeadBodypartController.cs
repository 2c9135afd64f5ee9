/*
 * Replaces any previously spawned head under this transform with one built from the given head
 * item.
 */
using UnityEngine;

public class HeadBodypartController : HeroBodypartController
{

	private GameObject spawnedHead;

	public void composeHead (HeadItem head) {
		if (spawnedHead != null) {
			Destroy(spawnedHead);
		}
		spawnedHead = head.getHeadPrefab().createBodyItem(transform);
	}
}
