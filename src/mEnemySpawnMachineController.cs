/*
 * Spawns a scripted sequence of attacker enemies. Only the authority runs the timer coroutine, and
 * each tick is broadcast as an 'S' message. spawnEnemy runs on receipt: it takes the next entry,
 * places it at the spawn point and calls spawnAttacker on it.
 */
using UnityEngine;
using System.Collections;

public class mEnemySpawnMachineController : mNetworkBehaviour {

	private const char ENEMY_SPAWN = 'S';

	[SerializeField]
	private SpawnEnemy[] enemiesToSpawn;
	[SerializeField]
	private Transform spawnPlace;

	private int currentSpawn = 0;

	void Start () {
		if (hasAuthority ()) {
			StartCoroutine (spawnRoutine ());
		}
	}

	private void spawnEnemy () {
		// currentSpawn advances once per received message, so entries are used in message order,
		// independent of the coroutine's loop index.
		GameObject spawnedEnemy = Instantiate (enemiesToSpawn [currentSpawn].enemyPrefab.gameObject);
		currentSpawn++;
		spawnedEnemy.transform.position = spawnPlace.position;
		spawnedEnemy.GetComponent<mAttackerEnemyController> ().spawnAttacker ();
	}

	private IEnumerator spawnRoutine () {
		for (int i = 0; i < enemiesToSpawn.Length; i++) {
			// Each interval is a wait after the previous spawn. For example, intervals 3 and 2
			// spawn at 3 and 5 seconds.
			yield return new WaitForSeconds (enemiesToSpawn [i].interval);
			sendSpawnMessage ();
		}	
	}

	private void sendSpawnMessage() {
		sendNetworkBehaviourMessage (
			getBehaviourMessageBuilder (ENEMY_SPAWN),
			true, true);
	}

	override protected void receiveNetworkMessage(mNetworkBehaviourMessage message) {
		switch (message.getCategory ()) {
		case ENEMY_SPAWN:
			spawnEnemy ();
			break;
		}
	}

	public void end() {
	}

	[System.Serializable]
	public class SpawnEnemy {
		public mAttackerEnemyController enemyPrefab;
		public int interval;
	}
}
