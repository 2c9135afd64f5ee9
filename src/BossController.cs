/*
 * Runs a boss as a cycle of BossStage components. Start begins stage 0, and a stage that ends
 * calls nextStage, which advances and starts the next one. On death the current stage's coroutines
 * are stopped and it is disabled, and the animator's "dead" flag is set.
 */
using UnityEngine;

public class BossController : MonoBehaviour, Dieable {
	protected Animator animator;

	[SerializeField] protected BossStage[] stages;
	protected int currentStage = 0;

	protected virtual void Awake() {
		animator = GetComponent<Animator>();
	}

	protected virtual void Start() {
		startStage(0);
	}

	protected void startStage(int stage) {
		currentStage = stage;
		stages[currentStage].startStage();
	}

	public virtual void nextStage() {
		currentStage++;
		// The index wraps to 0 after the last stage, so with 3 stages the order runs 0, 1, 2, 0.
		if(currentStage == stages.Length) {
			currentStage = 0;
		}
		startStage(currentStage);
	}

	protected virtual void stopStaging() {
		stages[currentStage].StopAllCoroutines();
		stages[currentStage].enabled = false;
	}

	public virtual void onDie() {
		stopStaging();
		animator.SetBool("dead", true);
	}

	public virtual void onDieFinal() {
	}

}
