/*
 * Slides a bridge along x or y between offPosition and onPosition at speed units per second.
 * setState picks the destination, and FixedUpdate steps toward it until it is within 0.001. The
 * bridge starts at offPosition, and every move sets z to 0.
 */
using UnityEngine;

public class BridgeController : MonoBehaviour
{
	[SerializeField]
	private float offPosition;
	[SerializeField]
	private float onPosition;
	[SerializeField]
	private float speed;
	[SerializeField]
	private bool movementAxisX;
	
	private bool turnedOn;

	void Start () {
		setNewPosition(offPosition);
	}
	
	public void setState(bool turnedOn) {
		this.turnedOn = turnedOn;
	}
	
	void FixedUpdate () {
		if (!isAtRightPosition ()) {
			moveToRightPosition();
		}
	}
	
	private void moveToRightPosition () {
		if (getCurrentPosition () < getCurrentDestination ()) {
			setNewPosition (getCurrentPosition () + speed * Time.fixedDeltaTime);
			// Clamps any overshoot so the bridge lands exactly on the destination. For example, at
			// 9.9 with a step of 0.2 toward 10, it stops at 10 rather than 10.1.
			if (getCurrentPosition () > getCurrentDestination ()) {
				setNewPosition (getCurrentDestination ());
			}
		} else {
			setNewPosition (getCurrentPosition () - speed * Time.fixedDeltaTime);
			if (getCurrentPosition () < getCurrentDestination ()) {
				setNewPosition (getCurrentDestination ());
			}
		}
	}
	
	private bool isAtRightPosition () {
		if (Mathf.Abs (getCurrentPosition () - getCurrentDestination ()) < 0.001f) {
			return true;
		}
		return false;
	}

	private void setNewPosition (float position) {
		if (movementAxisX) {
			transform.position = new Vector3 (position,  transform.position.y, 0);
		} else {
			transform.position = new Vector3 (transform.position.x,  position, 0);
		}
	}
	
	private float getCurrentPosition () {
		if (movementAxisX) {
			return transform.position.x;
		}
		return transform.position.y;
	}
	
	private float getCurrentDestination () {
		return turnedOn ? onPosition : offPosition;
	}
	
}
