/*
 * Parallax scroller. On each camera change it moves this layer by the camera's x shift times
 * scrollSpeed. It wraps the layer back when it drifts beyond offset and rescales it to the
 * camera's orthographic size.
 */
using UnityEngine;

public class BGScroller : MonoBehaviour
{

	public float scrollSpeed;
	
	public float scrollSpeedY;
	
	public GameObject target;

	public float offset;
	private float lastPosition;

	private float lastCameraSize;
	private Camera targetCamera;
	
	public float diff;
	
	void Start ()
	{
		if (target == null) {
			target = GameObject.Find ("Main Camera");
		}
		
		lastPosition = target.transform.position.x;
		
		changeCamera (target);
	}

	/*
	 * @param trget Camera  
	 */ 
	public void changeCamera (GameObject trget)
	{
		target = trget;
		
		targetCamera = trget.GetComponent<Camera>();
		
		lastPosition = trget.transform.position.x;
		
		// A repeated call replaces the subscription, so move runs once per change.
		CameraController.instance.onChange -= move;
		CameraController.instance.onChange += move;
	}
	
	private void move ()
	{
		float per = target.transform.position.x - lastPosition;
		
		per *= scrollSpeed;

		transform.position = new Vector3 (transform.position.x + per, transform.position.y, transform.position.z);
		
		lastPosition = target.transform.position.x;
		
		checkOffset ();

		checkScale ();
	}

	private void checkScale(){
		if (lastCameraSize != targetCamera.orthographicSize) {

			lastCameraSize = targetCamera.orthographicSize;

			// Size 15 gives scale 1, and size 30 gives scale 2.
			float scale = targetCamera.orthographicSize / 15;

			transform.localScale = new Vector3(scale,scale,1);
		}
	}
	
	private void checkOffset ()
	{
		diff = transform.position.x - target.transform.position.x;
		
		// The distance is divided by the layer's scale before it is compared with offset. The
		// remainder keeps its sign and is scaled back: with diff 25, offset 10 and scale 1, the
		// layer is placed 5 units right of the camera.
		diff = diff / transform.localScale.x;

		if (diff > offset) {
			
			transform.position = new Vector3 (target.transform.position.x + (diff % offset) * transform.localScale.x, transform.position.y, transform.position.z);
		
		} else if (diff < -offset) {
			
			transform.position = new Vector3 (target.transform.position.x + (diff % offset) * transform.localScale.x, transform.position.y, transform.position.z);
		
		}
	}
}
