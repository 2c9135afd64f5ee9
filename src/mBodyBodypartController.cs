/*
 * Spawns the body prefab of a chosen BodyItem under this transform, first destroying any body
 * spawned earlier.
 */
using UnityEngine;

public class mBodyBodypartController : HeroBodypartController
{
    private GameObject spawnedBody;

    public GameObject composeBody(BodyItem body)
    {
        if (spawnedBody != null)
            Destroy(spawnedBody);

        spawnedBody = body.getCoopBodyPrefab().createBodyItem(transform);
        return spawnedBody;
    }
}
