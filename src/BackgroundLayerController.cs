/*
 * Moves a background layer by cameraFollowSpeed times the camera's x movement, plus an optional
 * constant drift. Whole cycleWidth steps keep the layer within one cycle of the camera. Both
 * happen only inside the camera controller's onChange, so the drift pauses while no changes are
 * raised.
 */
using UnityEngine;

public class BackgroundLayerController : MonoBehaviour
{
	[SerializeField]
	private float movementSpeed;
	[SerializeField]
	private float cameraFollowSpeed;
	[SerializeField]
	private float cycleWidth;
	
	private Transform target;
	private float lastTargetPosition;

	void Start () {
		setNewTarget (CameraController.instance.gameObject.transform);
	}

	private void setNewTarget (Transform target) {
		this.target = target;
		lastTargetPosition = target.position.x;
		CameraController.instance.onChange += cameraUpdate;
	}
	
	private void cameraUpdate () {
		float movement = target.position.x - lastTargetPosition;
		if (movement != 0) {
			movement *= cameraFollowSpeed;
			transform.position = new Vector3 (transform.position.x  + movement, transform.position.y, 0f);
			lastTargetPosition = target.position.x;
			checkOffset ();
		}

		if (movementSpeed != 0) {
			transform.position = new Vector3 (transform.position.x  + movementSpeed * Time.deltaTime, transform.position.y, 0f);
			checkOffset ();
		}
	}
	
	private void checkOffset ()	{
		float diff = transform.position.x - target.position.x;
		// Whole widths are removed one at a time. A layer 25 units right of the camera with
		// cycleWidth 10 moves to 15, then to 5.
		while (diff > cycleWidth) {
			transform.position = new Vector3(transform.position.x - cycleWidth, transform.position.y, transform.position.z);
			diff = transform.position.x - target.position.x;
		}
		while (diff < -cycleWidth) {
			transform.position = new Vector3(transform.position.x + cycleWidth, transform.position.y, transform.position.z);
			diff = transform.position.x - target.position.x;
		}
	}
}
