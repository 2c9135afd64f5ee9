using UnityEngine;
using System.Collections;

/// <summary>
/// Controls Frederico's second stage, which is lifting up and shooting an unstoppable laser beam around.
/// </summary>
public class FredericoBossStageTwoController : FredericoBossStage, NewShootTargetListener {

	/// <summary>
	/// Duration of firing around.
	/// </summary>
	[SerializeField]
	private float fireDuration;

	/// <summary>
	/// Speed when running.
	/// </summary>
	[SerializeField]
	private float runSpeed;

	/// <summary>
	/// Speed when flying.
	/// </summary>
	[SerializeField]
	private float flySpeed;

	/// <summary>
	/// Shooting position in the game.
	/// </summary>
	[SerializeField]
	private float fireXPosition;
	[SerializeField]
	private float fireYPosition;

	/// <summary>
	/// Unit rotator component.
	/// </summary>
	private UnitRotator rotator;

	/// <summary>
	/// Rigidbody component.
	/// </summary>
	private Rigidbody2D body;

	/// <summary>
	/// Instance of raycased bullet of unstoppable laser.
	/// </summary>
	[SerializeField]
	private MonoBehaviour laser;
	/// <summary>
	/// Sound for unstoppable laser.
	/// </summary>
	[SerializeField]
	private AudioSource laserSound;
	private RaycastedBullet raycastedBullet;

	/// <summary>
	/// Damage per second of unstoppable laser.
	/// </summary>
	[SerializeField]
	private float firingAroundDamagePerSecond;

	/// <summary>
	/// Target seeker for unstoppable laser.
	/// </summary>
	[SerializeField]
	private EnemyTargetSeeker firingAroundTargetSeeker;

	/// <summary>
	/// The speed of adjusting angle of unstoppable laser.
	/// </summary>
	[SerializeField]
	private float adjustAimSpeed;
	/// <summary>
	/// The current target.
	/// </summary>
	private ShootableTarget currentTarget;
	/// <summary>
	/// The current angle of firing around laser.
	/// </summary>
	private float currentAimAngle;

	// target might be out on left or on the bottom of the map while boss fires default to the right,
	// using only target's x position wont work.
	// this parameters specify current direction of boss moving and firing
	private bool flyingUp;
	private bool flyingRight;



	protected override void Awake() {
		rotator = GetComponent<UnitRotator>();
		body = GetComponent<Rigidbody2D>();
		raycastedBullet = (RaycastedBullet) laser;
		base.Awake();
	}

	protected override void Start() {
		base.Start();
	}

	/// <summary>
	/// Starts the stage.
	/// </summary>
	public override void startStage() {
		enabled = true;
		StartCoroutine(stageRoutine());
	}
	
	/// <summary>
	/// Stops the stage.
	/// </summary>
	protected override void stopStage() {
		laserSound.enabled = false;
		firingAroundTargetSeeker.enabled = false;
		// set laser pointing to the right
		animator.SetFloat("aimingAngle", 0.5f);
		animator.SetBool("firingAround", false);
		raycastedBullet.setShooting(false);
		raycastedBullet.unsetHitListener(firingAroundOnLaserHit);
		body.bodyType = RigidbodyType2D.Dynamic;

		base.stopStage();
		enabled = false;
	}

	/// <summary>
	/// The stage routine.
	/// </summary>
	private IEnumerator stageRoutine() {
		// run to position to fly up
		yield return runToPosition(fireXPosition);
		yield return flyUpToPosition(fireYPosition);
		yield return fireAround();

		// boss needs to fly away from the scene at this point
		stopStage();
	}

	/// <summary>
	/// Runs to the position.
	/// </summary>
	/// <param name="position">Position.</param>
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

	/// <summary>
	/// Flies up to the position.
	/// </summary>
	/// <param name="position">Position.</param>
	private IEnumerator flyUpToPosition(float position) {
		// time for physics to kick up
		yield return new WaitForFixedUpdate();
		while (transform.position.y < position) {
			// fly up
			body.velocity = new Vector2(body.velocity.x, flySpeed);

			// wait for physics
			yield return new WaitForFixedUpdate();
		}
	}

	private IEnumerator fireAround() {
		// show sound animation
		firingAroundTargetSeeker.enabled = true;
		animator.SetBool("firingAround", true);
		currentAimAngle = animator.GetFloat("aimingAngle");
		raycastedBullet.setShooting(true);
		raycastedBullet.setHitListener(firingAroundOnLaserHit);
		laserSound.enabled = true;

		body.bodyType = RigidbodyType2D.Kinematic;
		transform.position = new Vector3(fireXPosition, fireYPosition, 0f);
		float startTime = Time.timeSinceLevelLoad;

		// fire around for $fireDuration seconds
		while (startTime + fireDuration > Time.timeSinceLevelLoad) {
			if (currentTarget != null) {
				// ajust laser pointing angle
				adjustAimAngle();
			}
			flyAroundY();
			flyAroundX();
			yield return null;
		}
	}
		
	/// <summary>
	/// Fly up and down and change directions.
	/// </summary>
	private void flyAroundY() {
		if (flyingUp)
			transform.position = new Vector3(transform.position.x, transform.position.y + (flySpeed / 2.5f) * Time.deltaTime);
		else
			transform.position = new Vector3(transform.position.x, transform.position.y - (flySpeed / 2.5f) * Time.deltaTime);

		if (flyingUp && transform.position.y > fireYPosition + 1.7f)
			flyingUp = false;
		else if (!flyingUp && transform.position.y < fireYPosition)
			flyingUp = true;
	}

	/// <summary>
	/// Move left and right and change directions.
	/// </summary>
	private void flyAroundX() {
		if (flyingRight)
			transform.position = new Vector3(transform.position.x + (flySpeed / 3f) * Time.deltaTime, transform.position.y);
		else
			transform.position = new Vector3(transform.position.x - (flySpeed / 3f) * Time.deltaTime, transform.position.y);

		if (flyingRight && transform.position.x > fireXPosition + 3f)
			flyingRight = false;
		else if (!flyingRight && transform.position.x < fireXPosition - 3f)
			flyingRight = true;
	}

	/// <summary>
	/// Adjusts the aim angle.
	/// </summary>
	private void adjustAimAngle() {
		bool needRotationFirst = false;
		if (currentTarget.transform.position.x > transform.position.x != rotator.isFacingRight()) {
			if (currentAimAngle < 0.05f)
			{
				rotator.setFacingRight(!rotator.isFacingRight());
			}
			else
			{
				needRotationFirst = true;
			}
		}
		if (!needRotationFirst)
		{
			aimToTarget();
		}
		else
		{
			currentAimAngle -= Time.deltaTime * adjustAimSpeed;
			animator.SetFloat("aimingAngle", currentAimAngle);
		}
	}

	private void aimToTarget()
	{
		Vector3 normalized = (currentTarget.transform.position - transform.position);
		normalized.z = 0f;
		normalized.Normalize();
		float zRot = Quaternion.Euler(0f, 0f, Mathf.Atan2(normalized.y, normalized.x) * Mathf.Rad2Deg).eulerAngles.z + 90f;
		if (zRot > 180f)
			zRot -= (zRot - 180f) * 2;

		zRot = Mathf.Abs(zRot);
		currentAimAngle = Mathf.Clamp(zRot / 180f, currentAimAngle - Time.deltaTime * adjustAimSpeed, currentAimAngle + Time.deltaTime * adjustAimSpeed);
		animator.SetFloat("aimingAngle", currentAimAngle);
	}

	/// <summary>
	/// Raises the laser beam hit event.
	/// </summary>
	/// <param name="hit">Collider.</param>
	/// <param name="hitTime">Hit time.</param>
	private void firingAroundOnLaserHit(RaycastHit2D hit, float hitTime) {
		newHealthCounter healthCounter = hit.collider.gameObject.GetComponent<newHealthCounter>();
		if (healthCounter != null)
			healthCounter.getHit(firingAroundDamagePerSecond * hitTime);
	}

	public void newTarget(ShootableTarget target) {
		currentTarget = target;
	}
}
