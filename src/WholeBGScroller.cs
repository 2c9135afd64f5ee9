/*
 * On start, optionally moves the object to a random x between -300 and 300, then sets its y to the
 * camera's y.
 */
using UnityEngine;

public class WholeBGScroller : MonoBehaviour {
	public bool randomizeX;

	void Start () {
		if (randomizeX) {
			transform.position = new Vector3(Random.Range (-300f,300f), transform.position.y, 0);
		}
		transform.position = new Vector3(transform.position.x, CameraController.instance.gameObject.transform.position.y, 0);
	}
}
