/*
 * An enemy machine that hides its health bar and plays its death animation on death. It reports
 * its destruction for the destroy-machine victory only at the final death step.
 */
using UnityEngine;

public class mEnemyDestroyableMachineController : MonoBehaviour, Dieable {

	[SerializeField]
	private Animator animator;
	[SerializeField]
	private GameObject healthBar;

	public void onDie() {
		healthBar.SetActive (false);
		animator.SetBool ("dead", true);
	}

	public void onDieFinal() {
		mCoopVictoryConditions.instance.enemyCloningMachineDestroyed ();
	}
}
