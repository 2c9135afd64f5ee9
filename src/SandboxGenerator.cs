/*
 * Builds an endless strip of ground chunks along x at a fixed height. A seed picked once in
 * MissionAwake reseeds the generator at each RoundStart, so every round of a mission draws the
 * same sequence of chunk choices. The first chunk comes from the first-stage set and all later
 * chunks from the second-stage set. addProximityTarget needs RoundStart to have created the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SandboxGenerator : MonoBehaviour
{
    private const float COORD_Y = -4.82f;

    public static SandboxGenerator instance;

    [SerializeField]
    private SandboxChunkController[] firstStageChunkPrefabs;
    [SerializeField]
    private SandboxChunkController[] secondStageChunkPrefabs;

    [SerializeField]
    private float creationPosition;

    private float currentCreationPosition;

    private List<GameObject> proximityTargets;

    private System.Random random;

    private int seed;

    private void MissionAwake()
    {
        instance = this;
        seed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
    }

    private void RoundStart()
    {
        random = new System.Random(seed);
        currentCreationPosition = creationPosition;
        proximityTargets = new List<GameObject>();
        spawnFirstStage();
    }

    private void spawnFirstStage()
    {
        currentCreationPosition += firstStageChunkPrefabs[random.Next(0, firstStageChunkPrefabs.Length)].create(new Vector3(currentCreationPosition, COORD_Y, 0));
    }

    private void spawnSecondStage()
    {
        currentCreationPosition += secondStageChunkPrefabs[random.Next(0, secondStageChunkPrefabs.Length)].create(new Vector3(currentCreationPosition, COORD_Y, 0));
    }

    private void FixedUpdate()
    {
        foreach (GameObject obj in proximityTargets)
        {
            if (obj == null)
            {
                continue;
            }

            // A chunk is added once any tracked object is within 80 units of the end of the built
            // strip, at most one chunk per physics step. Destroyed targets are skipped.
            if (obj.transform.position.x + 80 > currentCreationPosition)
            {
                spawnSecondStage();
                break;
            }
        }
    }

    public void addProximityTarget (GameObject obj)
    {
        proximityTargets.Add(obj);
    }
}
