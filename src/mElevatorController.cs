/*
 * Moves this object up and down between two heights on a fixed cycle: rise, wait at the top,
 * descend, wait at the bottom. Each position is computed from the round time instead of being
 * accumulated. Every step also sets z to 0.
 */
using UnityEngine;

public class mElevatorController : MonoBehaviour {

	[SerializeField]
	private float topPosition;
	[SerializeField]
	private float bottomPosition;
	[SerializeField]
	private float speed;
	[SerializeField]
	private float waitTime;

	private float distance;
	private float travelTime;
	private float travelCycleTime;

	private void Awake () {
		distance = Mathf.Abs (topPosition - bottomPosition);
		travelTime = distance / speed;
		// For example, top 10, bottom 2, speed 4 and wait 1 give distance 8, travelTime 2 and a
		// cycle of 6 seconds.
		travelCycleTime = (travelTime + waitTime) * 2;
	}

	private void FixedUpdate () {
		// With those numbers, round time 7 gives 1, which is in the rise phase, so y = Lerp(2, 10,
		// 0.5) = 6.
		float timeToCalculateFrom = mGameTimeController.instance.getCurrentRoundTime () % travelCycleTime;
		if (timeToCalculateFrom < travelTime) {
			transform.position = new Vector3 (
				transform.position.x, Mathf.Lerp(bottomPosition, topPosition, (timeToCalculateFrom) / travelTime), 0);
		} else if (timeToCalculateFrom < (travelTime + waitTime)) {
			if (transform.position.y != topPosition) {
				transform.position = new Vector3 (transform.position.x, topPosition, 0);
			}
		} else if (timeToCalculateFrom < (travelTime + travelTime + waitTime)) {
			transform.position = new Vector3 (
				transform.position.x, Mathf.Lerp(topPosition, bottomPosition, (timeToCalculateFrom - travelTime - waitTime) / travelTime), 0);
		} else {
			if (transform.position.y != bottomPosition) {
				transform.position = new Vector3 (transform.position.x, bottomPosition, 0);
			}
		}
	}
}
