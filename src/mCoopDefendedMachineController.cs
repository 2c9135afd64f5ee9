/*
 * The machine the players defend. On start it gives the UI its defend time. On death it plays the
 * destroyed animation, hides its health bar and, 1.5 seconds later, activates and initializes its
 * explosion from this transform.
 */
using UnityEngine;

public class mCoopDefendedMachineController : mNetworkBehaviour, Dieable {

	[SerializeField]
	private Animator machineAnimator;
	[SerializeField]
	private int defendTime;
	[SerializeField]
	private GameObject healthbar;
	[SerializeField]
	private mExplosionEnemyBulletController explosion;

	void Start () {
		mUiManager.instance.showDefendingTime (defendTime);
	}

	public void onDie() {
		machineAnimator.SetTrigger ("destroyed");
		// Invoke resolves the method by its name string, so renaming lose would silently stop the
		// delayed call.
		Invoke ("lose", 1.5f);
		healthbar.SetActive (false);
	}

	public void onDieFinal() {
	}

	private void lose () {
		explosion.gameObject.SetActive (true);
		explosion.initializeUnfriendlyBullet (transform);
	}

	override protected void receiveNetworkMessage(mNetworkBehaviourMessage message) {
	}
}
