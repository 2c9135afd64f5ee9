/*
 * Pans this object horizontally through a list of x coordinates to preview a level, then calls
 * back when done. showPreview jumps to the first coordinate and starts the pass. Update moves
 * toward the current target, easing speed near both ends of each leg, and advances to the next
 * coordinate on arrival. The objective shows 1.5 seconds in and hides once the final leg gets
 * close. Start clamps the coordinates to the camera bounds.
 */
using UnityEngine;

public class mLevelPreviewController : MonoBehaviour {

	public static mLevelPreviewController instance;

	[SerializeField]
	private float[] levelPreviewCoordinates;

	private int currentPreviewIndex;

	private bool previewing, showingObjective;

	private System.Action endedAction;

	private const float MAX_SPEED = 17f, SPEEDING_DISTANCE = 16f;

	private float currentSpeed;

	void Awake () {
		instance = this;
	}

	protected void Start() {
		recalculateCoordinates ();
    }

	protected void Update() {
		if (previewing) {
			checkObjective ();
			calculateSpeed ();
			// Equal coordinates, such as two points clamped to the same bound, go through
			// moveLeft, whose <= check snaps and advances in the same frame.
			if (getCurrentDestination() > transform.position.x) {
				moveRight ();
			} else {
				moveLeft ();
			}
		}
	}

	private void checkObjective() {
		// The objective hides only on the last leg and within SPEEDING_DISTANCE of its end.
		if (showingObjective && isFinalDestination() && getCurrentDistanceToDestination() < SPEEDING_DISTANCE) {
			objectiveOut ();
		}
	}

	private void calculateSpeed() {
		// Near the target, speed eases down. For example, 8 units away gives Lerp(1.5, 17, 0.5) =
		// 9.25. Near the leg's start it ramps up; between the two it keeps the last speed. At
		// index 0 the object sits on coordinate 0, so the first branch applies and
		// getPreviousDestination is never called with index -1.
		if (getCurrentDistanceToDestination () < SPEEDING_DISTANCE) {
			currentSpeed = Mathf.Lerp (1.5f, MAX_SPEED, getCurrentDistanceToDestination () / SPEEDING_DISTANCE);
		} else if (getCurrentDistanceTraveled() < SPEEDING_DISTANCE) {
			currentSpeed = Mathf.Lerp (1.5f, MAX_SPEED, getCurrentDistanceTraveled () / SPEEDING_DISTANCE);
		}
	}

	private void moveRight () {
		setNewX(transform.position.x + currentSpeed * Time.deltaTime);
		// Overshooting snaps to the target and advances, so a large frame step cannot pass the
		// coordinate.
		if (transform.position.x >= getCurrentDestination()) {
			setNewX (getCurrentDestination ());
			setCurrentPreviewIndex (currentPreviewIndex + 1);
		}
	}

	private void moveLeft () {
		setNewX(transform.position.x - currentSpeed * Time.deltaTime);
		if (transform.position.x <= getCurrentDestination()) {
			setNewX (getCurrentDestination ());
			setCurrentPreviewIndex (currentPreviewIndex + 1);
		}
	}

	private void setNewX(float x) {
		transform.position = new Vector3 (x, transform.position.y, transform.position.z);
	}

	private float getCurrentDestination () {
		return levelPreviewCoordinates[currentPreviewIndex];
	}

	private float getPreviousDestination () {
		return levelPreviewCoordinates [currentPreviewIndex - 1];
	}

	private float getCurrentDistanceToDestination () {
		return Mathf.Abs (transform.position.x - getCurrentDestination ());
	}

	private float getCurrentDistanceTraveled () {
		return Mathf.Abs (transform.position.x - getPreviousDestination ());
	}

	private bool isFinalDestination() {
		// Only the last index counts as final.
		if (currentPreviewIndex >= levelPreviewCoordinates.Length - 1) {
			return true;
		}
		return false;
	}

	public void showPreview(System.Action endedAction) {
		this.endedAction = endedAction;
		setCurrentPreviewIndex (0);
		setNewX (levelPreviewCoordinates [0]);
		previewing = true;
		Invoke ("objectiveIn", 1.5f);
	}

	private void objectiveIn() {
		showingObjective = true;
		mUiManager.instance.showObjective ();
	}

	private void objectiveOut() {
		if (showingObjective) {
			showingObjective = false;
			mUiManager.instance.hideObjective ();
		}
	}

	private void setCurrentPreviewIndex(int index) {
		// Speed restarts from zero on every leg. An index past the end runs the callback and stops
		// previewing.
		currentSpeed = 0;
		currentPreviewIndex = index;
		if (index >= levelPreviewCoordinates.Length) {
			endedAction ();
			previewing = false;
		}
	}

	private void recalculateCoordinates () {
		for (int i = 0; i < levelPreviewCoordinates.Length; ++i) {
			// For example, with a left bound of 0, a coordinate of -5 is stored as 0.
			if (levelPreviewCoordinates [i] < CameraController.instance.getLeftBound ()) {
				levelPreviewCoordinates [i] = CameraController.instance.getLeftBound ();
			} else if (levelPreviewCoordinates [i] > CameraController.instance.getRightBound ()) {
				levelPreviewCoordinates [i] = CameraController.instance.getRightBound ();
			}
		}
	}
}
