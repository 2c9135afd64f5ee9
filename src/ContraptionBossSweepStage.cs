using UnityEngine;
using System.Collections;

/// <summary>
/// Represents sweeping part for Contraption boss.
/// This part has turrets around.
/// </summary>
public class ContraptionBossSweepStage : BossStage {

	// bound positions to fly up to
	[SerializeField]
	private float flightHeight;
	[SerializeField]
	private float finalPosition;

	// speeds for various parts of flying
	[SerializeField]
	private float flightSpeed;
	[SerializeField]
	private float ascendSpeed;

	// bounds for movement on ground
	[SerializeField]
	private float leftBound;
	[SerializeField]
	private float rightBound;

	// how long boss stays overheated on platform and how long else should it stand before sweeping next part
	[SerializeField]
	private float overheatDuration;

	private Rigidbody2D body;
	private UnitRotator rotator;

	public override void startStage() {
		enabled = true;
		body = GetComponent<Rigidbody2D>();
		rotator = GetComponent<UnitRotator>();
		body.gravityScale = 0f;
		StartCoroutine(sweepingRoutine());
	}

	protected override void stopStage() {
		base.stopStage();
		enabled = false;
	}


	private IEnumerator sweepingRoutine() {
		// whole sweeping is set ot be set at ground, because boss flies

		ContraptionBossController.instance.setGunDisabled();


		yield return sweepToPositionRoutine(leftBound);
		yield return sweepToPositionRoutine(rightBound);
		yield return sweepToPositionRoutine(leftBound);
		yield return sweepToPositionRoutine(finalPosition);


		body.gravityScale = 1f;
		animator.SetBool("sweeping", false);
		animator.SetBool("overheat", true);
		yield return new WaitForSeconds(overheatDuration);
		animator.SetBool("overheat", false);
		yield return new WaitForSeconds(0.5f);

		stopStage();
	}

	private IEnumerator sweepToPositionRoutine(float position) {

		animator.SetBool("running", false);
		yield return new WaitForSeconds(0.5f);

		// ascend first
		bool flyingRight = transform.position.x < position;
		animator.SetBool("sweeping", true);
		rotator.setFacingRight(flyingRight);
		while (transform.position.y < flightHeight)
		{
			body.velocity = new Vector2(0, ascendSpeed);
			yield return null;
		}

		// set constant flight changes
		float velocityY = 0.7f;
		float velocityX = Mathf.Abs(body.velocity.x);
		bool flyingDown = true;
		while ((flyingRight && transform.position.x < position) || (!flyingRight && transform.position.x > position))
		{
			velocityY += flyingDown? -Time.deltaTime: Time.deltaTime;
			if ((flyingDown && velocityY < -0.7f) || (!flyingDown && velocityY > 0.7f))
				flyingDown = !flyingDown;
			if (velocityX < flightSpeed)
				velocityX += Time.deltaTime * (flightSpeed / 2.5f);

			body.velocity = new Vector2(flyingRight? velocityX: -velocityX, velocityY);
			yield return null;
		}

		body.velocity = new Vector2(0f, velocityY);
		rotator.setFacingRight(!flyingRight);
	}
}
