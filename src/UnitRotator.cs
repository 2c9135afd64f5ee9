/*
 * Tracks which way a unit faces and applies it by setting the y rotation to 0 or 180 degrees.
 * Start reads the starting facing from the current rotation. Turn requests with a priority below
 * the current minimal priority are ignored.
 */
using UnityEngine;

public class UnitRotator : MonoBehaviour {
	public const short rotatePriority = 1;
	public const short aimPriority = 2;

	private bool facingRight;
	private int minimalTurnPriority = 1;

	private void Start() {
		// Only exactly 0 counts as right, so any other y angle starts the unit facing left.
		if(transform.localEulerAngles.y == 0.0f) {
			setFacingRight(true);
		} else {
			setFacingRight(false);
		}
	}

	public bool isFacingRight() {
		return facingRight;
	}

	public void setFacingRight(bool on, int priority = 1) {
		// For example, after setMinimalTurnPriority(aimPriority), a default call with priority 1
		// is dropped, while one passing aimPriority still turns.
		if(minimalTurnPriority > priority) {
			return;
		}
		facingRight = on;
		flip();
	}

	public void setMinimalTurnPriority(int priority) {
		minimalTurnPriority = priority;
	}

	private void flip() {
		if(!facingRight) {
			transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		} else {
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}

}
