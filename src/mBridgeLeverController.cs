/*
 * A networked lever that raises a bridge while something stays in its trigger and lowers it
 * shortly after contact ends. Only the authority instance detects contact and broadcasts state.
 * Other instances disable their collider and mirror the state from 'T'/'F' messages. Levers listed
 * in the group hold the bridge: turning this one off lowers the bridge only when no grouped lever
 * is still on.
 */
using UnityEngine;

public class mBridgeLeverController : mNetworkBehaviour {

	private const char BRIDGE_LEVER_ON = 'T';
	private const char BRIDGE_LEVER_OFF = 'F';

	[SerializeField]
	private BridgeController bridge;
	[SerializeField]
	private mBridgeLeverController[] group;
	private Animator animator;

	private float lastContactTime;
	private bool isOn;

	private const float TRIGGER_TIMEOUT = 0.25f;
	private const float FIRST_UPDATE_INTERVAL = 0.5f;

	private float currentTimeFromLastUpdate;
	/// <summary>
	/// Starts large, so an unchanged lever rarely resends. Each change resets this to 0.5 and
	/// FixedUpdate doubles it after every resend, giving gaps of about 0.5, 1, 2, 4 seconds.
	/// </summary>
	private float currentUpdateInterval = 30;

    protected override void Awake() {
		base.Awake ();
        animator = GetComponent<Animator>();
    }

	void Start () {
		if (!hasAuthority ()) {
			GetComponent<Collider2D> ().enabled = false;
		}
	}

	private void setState(bool on) {
		// Returning early on an unchanged state stops the repeated OnTriggerStay2D calls from
		// resending or re-animating every physics step.
		if (isOn == on) {
			return;
		}
		animator.SetBool ("on", on);
		isOn = on;
		if (hasAuthority ()) {
            currentUpdateInterval = FIRST_UPDATE_INTERVAL;
            sendRefreshMessage ();
		}
		// Any grouped lever that is still on returns here, so the bridge stays up.
		if (!on && group.Length > 0) {
			foreach (mBridgeLeverController leverController in group) {
				if (leverController.isOn) {
					return;
				}
			}
		}
		bridge.setState (on);
    }

    private void OnTriggerStay2D() {
		setState (true);
		lastContactTime = Time.timeSinceLevelLoad;
    }

	private void checkTrigger() {
		// Contact counts as ended once no OnTriggerStay2D has refreshed lastContactTime for more
		// than 0.25 seconds.
		if (isOn && Time.timeSinceLevelLoad > lastContactTime + TRIGGER_TIMEOUT) {
			setState (false);
		}
	}

	private void sendRefreshMessage () {
		currentTimeFromLastUpdate = 0;
		if (isOn) {
			sendNetworkBehaviourMessage (
				getBehaviourMessageBuilder (BRIDGE_LEVER_ON),
				false, false);
		} else {
			sendNetworkBehaviourMessage (
				getBehaviourMessageBuilder (BRIDGE_LEVER_OFF),
				false, false);
		}
	}

	private void FixedUpdate () {
		if (hasAuthority ()) {
			checkTrigger ();
			currentTimeFromLastUpdate += Time.fixedDeltaTime;
			if (currentTimeFromLastUpdate > currentUpdateInterval) {
				currentUpdateInterval *= 2;
				sendRefreshMessage ();
			}
		}
	}

	override protected void receiveNetworkMessage(mNetworkBehaviourMessage message) {
		switch (message.getCategory ()) {
		case BRIDGE_LEVER_ON:
			setState (true);
			break;
		case BRIDGE_LEVER_OFF:
			setState (false);
			break;
		}
	}
}
