using UnityEngine;

/// <summary>
/// Represents running around part for Contraption boss.
/// In this part the boss does not fly.
/// </summary>
public class ContraptionBossWalkStage : BossStage {

	private Rigidbody2D body;
	private UnitRotator rotator;

	[SerializeField]
	private float[] destinations;
	private int currentDestination;
	private bool runningRight;

	[SerializeField]
	private int speed;

	protected override void Awake() {
		base.Awake();
		body = GetComponent<Rigidbody2D>();
		rotator = GetComponent<UnitRotator>();
	}

	/// <summary>
	/// Starts the stage.
	/// </summary>
	public override void startStage() {
		ContraptionBossController.instance.setGunEnabled();

		enabled = true;
		animator.SetBool("running", true);
		currentDestination = 0;
		startMovement();
	}


	/// <summary>
	/// Determines direction for next destination and sets velocity.
	/// </summary>
	private void startMovement() {
		runningRight = transform.position.x < destinations[currentDestination];
		rotator.setFacingRight(runningRight);
		if (runningRight)
			body.velocity = new Vector2(speed, body.velocity.y);
		else
			body.velocity = new Vector2(-speed, body.velocity.y);
	}

	
	protected void FixedUpdate() {
		// if current destination reached
		if (runningRight && transform.position.x >= destinations[currentDestination] ||
			!runningRight && transform.position.x <= destinations[currentDestination])
			destinationReached();
	}

	/// <summary>
	/// Called when destination x position is reached.
	/// Moves on to the next destination.
	/// </summary>
	private void destinationReached() {
		currentDestination++;
		if (currentDestination >= destinations.Length)
			stopStage();
		else
			startMovement();
	}


	/// <summary>
	/// Stops the stage.
	/// </summary>
	protected override void stopStage() {
		animator.SetBool("running", false);
		body.velocity = new Vector2(0f, 0f);
		enabled = false;
		base.stopStage();
	}
}
