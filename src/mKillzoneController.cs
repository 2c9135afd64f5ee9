/*
 * Kills anything with an mHealthCounter that enters its trigger by dealing a single very large
 * hit.
 */
using UnityEngine;

public class mKillzoneController : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		mHealthCounter healthCounter = other.gameObject.GetComponent<mHealthCounter> ();
		if (healthCounter != null) {
			healthCounter.getHit (999999);
		};
	}
}
