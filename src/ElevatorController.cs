/*
 * Moves the lift on a fixed schedule taken from the round time, so its height depends only on the
 * clock: rise, wait at the top, descend, wait at the bottom.
 */
using UnityEngine;

public class ElevatorController : MonoBehaviour
{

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

	void Awake () {
		distance = Mathf.Abs (topPosition - bottomPosition);
		travelTime = distance / speed;
		// For example, a distance of 6 at speed 2 gives a travelTime of 3. With waitTime 1 the
		// cycle lasts 8 seconds: up from 0 to 3, top from 3 to 4, down from 4 to 7, bottom from 7
		// to 8.
		travelCycleTime = (travelTime + waitTime) * 2;
	}

	void FixedUpdate () {

		float currentTravelTime = GameTimeController.instance.getCurrentRoundTime () % travelCycleTime;

		if (currentTravelTime < travelTime) {
			transform.position = new Vector3 (transform.position.x, Mathf.Lerp (bottomPosition, topPosition, currentTravelTime / travelTime), 0);
		} else if (currentTravelTime < (travelTime + waitTime)) {
			if (transform.position.y != topPosition) {
				transform.position = new Vector3 (transform.position.x, topPosition, 0);
			}
		} else if (currentTravelTime < (travelTime + travelTime + waitTime)) {
			transform.position = new Vector3 (transform.position.x, Mathf.Lerp (topPosition, bottomPosition, (currentTravelTime - travelTime - waitTime) / travelTime), 0);
		} else {
			if (transform.position.y != bottomPosition) {
				transform.position = new Vector3 (transform.position.x, bottomPosition, 0);
			}
		}


	}
}
