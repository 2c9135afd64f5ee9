/*
 * Runs one timed bomb drop, then removes itself. The warning sprite is hidden for 0.5 s and then
 * shown. After bombDelay the bomb is activated and, a frame later, initialized at its own
 * transform. The warning hides 0.5 s after that, and the object is destroyed 4 s later.
 */
using UnityEngine;
using System.Collections;

public class ContraptionBombController : MonoBehaviour {
	[SerializeField] private EnemyBulletController bomb;
	[SerializeField] private SpriteRenderer exclamation;
	[SerializeField] private float bombDelay;

	private void Start() {
		StartCoroutine(bombingRoutine());
	}

	private IEnumerator bombingRoutine() {
		exclamation.enabled = false;
		yield return new WaitForSeconds(0.5f);
		exclamation.enabled = true;
		yield return new WaitForSeconds(bombDelay);
		bomb.gameObject.SetActive(true); // only once so no pool is needed
		// Waiting one frame gives the freshly activated bomb time to start up before it is
		// initialized.
		yield return null;
		bomb.initializeEnemyBullet(bomb.transform);
		yield return new WaitForSeconds(0.5f);
		exclamation.enabled = false;
		yield return new WaitForSeconds(4.0f);
		Destroy(gameObject);
	}

}
