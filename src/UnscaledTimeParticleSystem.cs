/*
 * Steps the particles by real time while the time scale is below 0.01, so they keep animating
 * during a pause.
 */
using UnityEngine;

public class UnscaledTimeParticleSystem : MonoBehaviour
{
	private ParticleSystem particleSys;

	void Awake () {
		particleSys = GetComponent<ParticleSystem> ();
	}
	void Update () {
		if (Time.timeScale < 0.01f) {
			particleSys.Simulate (Time.unscaledDeltaTime, true, false);
		}
	}
}
