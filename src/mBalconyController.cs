using UnityEngine;

/// <summary>
/// Fires the animator's "out" trigger once the coop preview has shown and the round time passes
/// timeout, then disables itself so FixedUpdate stops.
/// </summary>
public class mBalconyController : MonoBehaviour {

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private float timeout;

	void FixedUpdate() {
		if (mGameTimeController.instance.getCurrentRoundTime() > timeout && mCoopGameController.getInstance().isPreviewShown()) {
			animator.SetTrigger ("out");
			enabled = false;
		}
	}
}
