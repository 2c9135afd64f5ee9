/*
 * Runs the Contraption boss's combat stage as one coroutine: an optional shooting burst toward the
 * current target, a flight to the left bound, a rocket volley while bobbing up and down, a flight
 * to the right bound, a short fixed volley, then stopStage. The routines share the cached
 * Rigidbody2D and UnitRotator and set the inherited animator's "running", "shooting" and "flying"
 * bools. Each shooting routine enables the gun, and each flight disables it first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Represents Contraption boss main stage that has shooting
/// and aerial parts.
/// </summary>
public class ContraptionBossCombatStage : BossStage {

	// bound positions to fly to on left and right side
	[SerializeField]
	private float leftPosition;
	[SerializeField]
	private float rightPosition;
	[SerializeField]
	private float flightHeight;

	// speed to fly with
	[SerializeField]
	private float flightSpeed;
	[SerializeField]
	private float ascendSpeed;

	// how long regular shooting should be
	[SerializeField]
	private float shootDuration;


	// speed for left shooting
	[SerializeField]
	private float leftYPositionMax;
	[SerializeField]
	private float leftYPositionMin;
	[SerializeField]
	private float leftYSpeed;
	// how long left(rocket) shooting is
	[SerializeField]
	private float leftShootDuration;

	// whether boss should just shoot or fly too
	[SerializeField]
	private bool startShooting = true;

	private Rigidbody2D body;
	private UnitRotator rotator;


	public override void startStage() {
		enabled = true;
		body = GetComponent<Rigidbody2D>();
		rotator = GetComponent<UnitRotator>();
		// The sequence starts only after round one. In round one no routine runs, so the stage
		// does not stop itself here.
		if (SingleplayerGameController.getInstance().getCurrentRound() > 1)
			StartCoroutine(combatRoutine());
	}

	protected override void stopStage() {
		base.stopStage();
		enabled = false;
	}

	private IEnumerator combatRoutine() {

		if (startShooting)
			yield return shootingRoutine();

		// Each yielded routine runs to its end before the next step starts, so the flights and
		// volleys never overlap.
		yield return flyToPositionRoutine(leftPosition);
		yield return leftShootingRoutine();
		yield return flyToPositionRoutine(rightPosition);
		yield return rightShootingRoutine();

		stopStage();
	}

	private IEnumerator shootingRoutine() {
		if (ContraptionBossController.instance.getCurrentTarget() != null)
			rotator.setFacingRight(ContraptionBossController.instance.getCurrentTarget().transform.position.x > transform.position.x);
		ContraptionBossController.instance.setGunEnabled();

		animator.SetBool("running", false);
		body.velocity = new Vector2(0f, 0f);
		animator.SetBool("shooting", true);
		yield return new WaitForSeconds(shootDuration);
		animator.SetBool("shooting", false);
	}

	private IEnumerator rightShootingRoutine() {
		rotator.setFacingRight(false);
		ContraptionBossController.instance.setGunEnabled();

		animator.SetBool("running", false);
		body.velocity = new Vector2(0f, 0f);
		animator.SetBool("shooting", true);
		yield return new WaitForSeconds(1.3f);
		animator.SetBool("shooting", false);
	}

	private IEnumerator leftShootingRoutine() {
		rotator.setFacingRight(true);
		ContraptionBossController.instance.setGunEnabled();

		animator.SetBool("running", false);
		body.velocity = new Vector2(0f, 0f);
		animator.SetBool("shooting", true);

		body.bodyType = RigidbodyType2D.Kinematic;
		float time = 0f;
		bool goingDown = true;
		while (time < leftShootDuration)
		{
			yield return new WaitForFixedUpdate();
			time += Time.fixedDeltaTime;
			// The boss moves leftYSpeed times fixedDeltaTime per physics step, for example 2 times
			// 0.02 gives 0.04 units. The direction flips on the step after a bound is passed, so
			// the boss can overshoot by one step.
			if (goingDown)
			{
				if (transform.position.y > leftYPositionMin)
				{
					transform.position = new Vector3(transform.position.x, transform.position.y - leftYSpeed * Time.fixedDeltaTime);
				}
				else
				{
					goingDown = false;
				}
			}
			else
			{
				if (transform.position.y < leftYPositionMax)
				{
					transform.position = new Vector3(transform.position.x, transform.position.y + leftYSpeed * Time.fixedDeltaTime);
				}
				else
				{
					goingDown = true;
				}
			}
		}
		body.bodyType = RigidbodyType2D.Dynamic;
		animator.SetBool("shooting", false);
	}

	private IEnumerator flyToPositionRoutine(float position) {
		ContraptionBossController.instance.setGunDisabled();

		animator.SetBool("running", false);
		yield return new WaitForSeconds(0.5f);


		// ascend first
		bool flyingRight = transform.position.x < position;
		animator.SetBool("flying", true);

		rotator.setFacingRight(flyingRight);
		while (transform.position.y < flightHeight)
		{
			// While climbing, the boss drifts sideways at a third of flightSpeed, for example 6
			// gives 2 units per second.
			body.velocity = new Vector2(flyingRight? flightSpeed / 3f: -flightSpeed / 3f, ascendSpeed);
			yield return null;
		}

		// Gravity is off during level flight so that only the velocityY bob changes the height.
		body.gravityScale = 0f;

		float velocityY = 1f;
		float velocityX = Mathf.Abs(body.velocity.x);
		bool flyingDown = true;
		while ((flyingRight && transform.position.x < position) || (!flyingRight && transform.position.x > position))
		{
			// velocityY changes by one unit per second and swings between -1 and 1, so a full
			// swing takes about two seconds.
			velocityY += flyingDown? -Time.deltaTime: Time.deltaTime;
			if ((flyingDown && velocityY < -1f) || (!flyingDown && velocityY > 1f))
				flyingDown = !flyingDown;
			// Horizontal speed starts at the climb drift and gains flightSpeed/2.5 per second.
			// With flightSpeed 6, going from 2 to 6 takes 4/2.4, about 1.7 seconds.
			if (velocityX < flightSpeed)
				velocityX += Time.deltaTime * (flightSpeed / 2.5f);

			body.velocity = new Vector2(flyingRight? velocityX: -velocityX, velocityY);
			yield return null;
		}

		body.velocity = new Vector2(0f, velocityY);
		body.gravityScale = 1f;
		animator.SetBool("flying", false);

		yield return new WaitForSeconds(1.1f);

		// After the pause the boss turns back to face the way it came.
		rotator.setFacingRight(!flyingRight);
	}
}
