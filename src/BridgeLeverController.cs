/*
 * The lever is on while any collider stays in its trigger and turns off 0.25 seconds after the
 * last contact. Each change is passed on to its bridge.
 */
using UnityEngine;

public class BridgeLeverController : MonoBehaviour
{
	[SerializeField]
	private BridgeController bridge;
	[SerializeField]
	private BridgeLeverController[] group;

	private Animator animator;

	private float lastContactTime;
	private bool isOn = false;

	private const float TRIGGER_TIMEOUT = 0.25f;

	protected void Awake ()	{
		animator = GetComponent<Animator> ();
	}

	private void FixedUpdate () {
		checkTrigger ();
	}

	private void setState (bool on) {
		if (isOn == on) {
			return;
		}
		animator.SetBool ("on", on);
		isOn = on;

		// While any lever in the group is still on, turning this lever off leaves the bridge on,
		// so grouped levers hold the bridge together.
		if (!on && group.Length > 0) {
			foreach (BridgeLeverController lvr in group) {
				if (lvr.isOn) {
					return;
				}
			}
		}
		bridge.setState (on);
	}

	private void OnTriggerStay2D () {
		setState(true);
		lastContactTime = Time.timeSinceLevelLoad;
	}

	private void checkTrigger()	{
		if (isOn && Time.timeSinceLevelLoad > (lastContactTime + TRIGGER_TIMEOUT)) {
			setState(false);
		}
	}
}
