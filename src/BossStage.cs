/*
 * Base for one phase of a boss. It finds the BossController and Animator on the same object.
 * Ending a stage hands control back by asking the controller to start the next one.
 */
using UnityEngine;

public abstract class BossStage : MonoBehaviour {
	protected BossController bossController;
	protected Animator animator;

	public abstract void startStage();

	protected virtual void Awake() {
		bossController = GetComponent<BossController>();
		animator = GetComponent<Animator>();
	}

	protected virtual void stopStage() {
		bossController.nextStage();
	}
}
