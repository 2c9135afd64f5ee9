/*
 * Spawns a list of attackers one after another at a single place, waiting each entry's own
 * interval before spawning it. Other code can stop the sequence, skip the pending entry, or resume
 * with an immediate spawn. Every restart fires the animator's start trigger again. Repeat spawns
 * of a unit id get a shorter seek distance by the same count rule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnMachineController : MonoBehaviour {

    [SerializeField] private SpawnEnemy[] enemiesToSpawn;
    [SerializeField] private Transform spawnPlace;

	private int currentSpawn;

    //           unitId   amount
    private Dictionary<int, int> units = new Dictionary<int, int>();
    
	[Serializable]
	public class SpawnEnemy {
	    public EnemyAttacker attacker;
	    public int interval;
	}

	private void Start () {
        StartCoroutine(spawnRoutine());
	}
	
    private void spawnEnemy()
    {
        GameObject enemy = enemiesToSpawn[currentSpawn].attacker.spawn(spawnPlace);

        //             level up units that appear more than once -> their attack range reduces
        int unitId = enemy.GetComponentInChildren<EnemyUnitController>().unitId;

        if (units.ContainsKey(unitId)) {
            units[unitId]++;

            if (units[unitId] % 2 == 0)
                enemy.GetComponentInChildren<EnemyTargetSeeker>().maxSeekDistance *= 0.95f;
            else if (units[unitId] % 3 == 0)
                enemy.GetComponentInChildren<EnemyTargetSeeker>().maxSeekDistance *= 0.9f;
        }
        else
            units.Add(unitId, 1);

        currentSpawn++;
    }

    IEnumerator spawnRoutine()
    {
        GetComponent<Animator>().SetTrigger("start");

        while (currentSpawn < enemiesToSpawn.Length)
        {
            yield return new WaitForSeconds(enemiesToSpawn[currentSpawn].interval);
            spawnEnemy();
        }
            
    }

    /// <summary>
    /// The pending entry is dropped without spawning; the next one then waits its full interval.
    /// </summary>
    public void skipCurrentClone() {
        StopAllCoroutines();
        currentSpawn++;
        StartCoroutine(spawnRoutine());
    }

    public void stopSpawning()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Spawns the pending entry at once, then the restarted routine waits the following entry's
    /// interval. Resumed at entry 2, entry 3 comes after its own interval.
    /// </summary>
    public void continueSpawning()
    {
        stopSpawning();

        if (currentSpawn < enemiesToSpawn.Length)
            spawnEnemy();

        StartCoroutine(spawnRoutine());
    }
}
