using UnityEngine;
using System.Collections;

/// <summary>
/// Controls Frederico third stage. 
/// In this stage bats appear around and the boss leaves the level.
/// </summary>
public class FredericoBossStageThreeController : FredericoBossStage {

	/// <summary>
	/// The run speed.
	/// </summary>
	[SerializeField]
	private float runSpeed;
	/// <summary>
	/// The lever position. Boss should stand in front of the lever before stopping.
	/// </summary>
	[SerializeField]
	private float leverPosition;

	/// <summary>
	/// The lever that starts bat young game outsider.
	/// </summary>
	[SerializeField]
	private GameObject lever;
	/// <summary>
	/// Cages that deatches young gamers.
	/// </summary>
	[SerializeField]
	private EnemyCageController[] cages;

	private UnitRotator rotator;
	private Rigidbody2D body;

	protected override void Awake() {
		rotator = GetComponent<UnitRotator>();
		body = GetComponent<Rigidbody2D>();
		base.Awake();
	}

	public override void startStage() {
		enabled = true;
		StartCoroutine(stageRoutine());
	}

	/// <summary>
	/// Stage routine.
	/// </summary>
	private IEnumerator stageRoutine() {
		// run to position of the lever
		yield return runToPosition(leverPosition);

		// turn to the lever
		rotator.setFacingRight(false);

		// play lever pulling animation
		GetComponent<Animator>().SetTrigger("lever");
		// wait until going through the animation
		yield return new WaitForSeconds(0.35f);

		// play lever on animation 
		lever.GetComponent<Animator>().SetBool("on", true);

		// open cages and wait for bats to finish their bunch
		foreach (EnemyCageController cage in cages)
			cage.openGate();
		yield return new WaitForSeconds(2.5f);

		// end stage
		stopStage();

		// after this Frederico runs out of the level and stage two begins
	}

	private IEnumerator runToPosition(float position) {
		// for some reason body velocity is overrided after one cycle, so first let physics life for a second
		yield return null;

		animator.SetBool("running", true);
		bool runningRight = transform.position.x < position;
		rotator.setFacingRight(runningRight);

		// run
		while (runningRight && transform.position.x <= position || !runningRight && transform.position.x > position) {
			if (body.velocity.x != (runningRight? runSpeed: -runSpeed)) {
				body.velocity = new Vector2(runningRight? runSpeed: -runSpeed, body.velocity.y);
			}
				

			// wait for physics
			yield return null;
		}

		// stop
		body.velocity = new Vector2(0f, body.velocity.y);
		animator.SetBool("running", false);
	}
}
