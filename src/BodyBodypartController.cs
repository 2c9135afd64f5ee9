/*
 * Replaces the body spawned under this transform with one built from the given item and returns
 * it.
 */
using UnityEngine;

public class BodyBodypartController : HeroBodypartController
{
	private GameObject spawnedBody;
	
	public GameObject composeBody (BodyItem body) {
		if (spawnedBody != null) {
			Destroy(spawnedBody);
		}
		spawnedBody = body.getBodyPrefab().createBodyItem(transform);
		return spawnedBody;
	}
}
