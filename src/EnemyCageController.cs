/*
 * Releases the enemies held in a cage. openGate waits, plays the opening animation and squeak,
 * then spawns each listed attacker at its matching caged placeholder and hides that placeholder.
 * Repeat spawns of a unit id get a shorter seek distance. setGateAlreadyOpened only hides the
 * placeholders, with no spawning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCageController : MonoBehaviour{

    [SerializeField] private SpawnEnemy[] enemiesToSpawn;
    [SerializeField] private GameObject[] cagedEnemies;

    private int currentSpawn;
    private Dictionary<int, int> units = new Dictionary<int, int>();


    [Serializable]
    public class SpawnEnemy
    {
        public EnemyAttacker attacker;
        public float interval;
    }

    public void openGate()
    {
        StartCoroutine(spawnRoutine());
    }

    public void setGateAlreadyOpened()
    {
        foreach (GameObject go in cagedEnemies)
            go.SetActive(false);
    }

    /// <summary>
    /// The first entry's interval delays the gate, and later intervals separate spawns. With
    /// intervals 2, 1 and 3, the gate opens at 2 s and enemies come at 2.5, 3.5 and 6.5 s.
    /// enemiesToSpawn needs at least one entry, and cagedEnemies at least as many.
    /// </summary>
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(enemiesToSpawn[0].interval);

        GetComponent<Animator>().SetTrigger("open");
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.SQUEEK, 0.4f);

        yield return new WaitForSeconds(0.5f);

        while (currentSpawn < enemiesToSpawn.Length)
        {
            spawnEnemy();
            if (enemiesToSpawn.Length > currentSpawn)
                yield return new WaitForSeconds(enemiesToSpawn[currentSpawn].interval);
        }
            
    }

    private void spawnEnemy()
    {
        GameObject enemy = enemiesToSpawn[currentSpawn].attacker.spawn(cagedEnemies[currentSpawn].transform);

        //             level up units that appear more than once -> their attack range reduces
        int unitId = enemy.GetComponentInChildren<EnemyUnitController>().unitId;

        // Counts copies per unit id. The 2nd, 4th and 6th copies get 0.95 of the seek range, the
        // 3rd and 9th get 0.9, and the 1st and 5th are unchanged. The change applies to the new
        // enemy's seeker.
        if (units.ContainsKey(unitId)) {
            units[unitId]++;

            if (units[unitId] % 2 == 0)
                enemy.GetComponentInChildren<EnemyTargetSeeker>().maxSeekDistance *= 0.95f;
            else if (units[unitId] % 3 == 0)
                enemy.GetComponentInChildren<EnemyTargetSeeker>().maxSeekDistance *= 0.9f;
        }
        else
            units.Add(unitId, 1);

        cagedEnemies[currentSpawn].SetActive(false);

        currentSpawn++;
            
    }
}
