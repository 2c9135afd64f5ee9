using UnityEngine;

/// <summary>
/// Controls Frederico stage one, which is the laser beam at first level.
/// </summary>
public class FredericoBossStageOneController : FredericoBossStage, NewShootTargetListener {

	/// <summary>
	/// Target seeker for laser beam
	/// </summary>
	[SerializeField]
	private EnemyTargetSeeker targetSeeker;
	/// <summary>
	/// Laser
	/// </summary>
	[SerializeField]
	private MonoBehaviour laser;
	/// <summary>
	/// Damage per second of the laser
	/// </summary>
	[SerializeField]
	private float damagePerSecond;
	private RaycastedBullet raycastedBullet;

	/// <summary>
	/// Duration of the stage
	/// </summary>
	[SerializeField]
	private float duration;
	/// <summary>
	/// The start time.
	/// </summary>
	private float startTime;

	protected override void Awake() {
		base.Awake();
		raycastedBullet = (RaycastedBullet) laser;
	}

	protected override void Start() {
		base.Start();
	}

	public override void startStage() {
		enabled = true;
		targetSeeker.startSeeking();
		raycastedBullet.setHitListener(onLaserHit);
		startTime = Time.timeSinceLevelLoad;
	}

	protected void FixedUpdate() {
		// stop stage when duration passed
		if (Time.timeSinceLevelLoad >= startTime + duration)
			stopStage();
	}
		
	protected override void stopStage() {
		targetSeeker.stopSeeking();
		raycastedBullet.unsetHitListener(onLaserHit);
		setShooting(false);
		base.stopStage();
		enabled = false;
	}

	private void setShooting(bool on) {
		animator.SetBool("shooting", on);
		raycastedBullet.setShooting(on);
	}

	/// <summary>
	/// Raises the laser hit event.
	/// </summary>
	/// <param name="hit">Target.</param>
	/// <param name="hitTime">Hit time.</param>
	private void onLaserHit(RaycastHit2D hit, float hitTime) {
		newHealthCounter healthCounter = hit.collider.gameObject.GetComponent<newHealthCounter>();
		if (healthCounter != null)
			healthCounter.getHit(damagePerSecond * hitTime);
	}

	/// <summary>
	/// Raises the target change event.
	/// </summary>
	/// <param name="target">Target.</param>
	public void newTarget(ShootableTarget target) {
		if (enabled)
			setShooting(target != null);
	}
}
