using UnityEngine;
using System.Collections;

/// <summary>
/// Unique class that controls Contraption boss.
/// </summary>
public class ContraptionBossController : BossController, NewShootTargetListener {

	public static ContraptionBossController instance;

	/// <summary>
	/// Used for rocket shooting.
	/// </summary>
	[SerializeField]
	protected Transform rocketShootplace;
	[SerializeField]
	protected EnemyBulletController rocketPrefab;
	protected BulletPool<EnemyBulletController> rocketPool;


	/// <summary>
	/// Used for machingun shooting.
	/// </summary>
	[SerializeField]
	protected Transform machinegunShootplace;
	[SerializeField]
	protected EnemyBulletController machinegunBulletPrefab;
	protected BulletPool<EnemyBulletController> machinegunBullettPool;

	/// <summary>
	/// Gun controller. Used for enabling gun's target seeker etc.
	/// </summary>
	[SerializeField]
	private JuggernautGunController gunController;

	/// <summary>
	/// Destroyed robot prefab to be instantiated on boss' death.
	/// </summary>
	[SerializeField]
	private GameObject destroyedRobotPrefab;

	/// <summary>
	/// Stores current shootable target. used for shooting towards targets from the air.
	/// </summary>
	private ShootableTarget currentTarget;

	/// <summary>
	/// When a new target is found.
	/// </summary>
	/// <param name="target">Target.</param>
	public void newTarget(ShootableTarget target) {
		currentTarget = target;
	}


	protected override void Awake () {
		instance = this;
		base.Awake();

		rocketPool = new BulletPool<EnemyBulletController>(rocketPrefab);
		machinegunBullettPool = new BulletPool<EnemyBulletController>(machinegunBulletPrefab);
	}
		
	/// <summary>
	/// Perform rocket shoot. Called by animator
	/// </summary>
	public void performRocketShoot() {
		// add rocket to party
		rocketPool.getBullet().initializeEnemyBullet(rocketShootplace);
	}

	/// <summary>
	/// Perform machinegun shoot. Called by animator
	/// </summary>
	public void performMachinegunShoot() {
		// add bullet to party
		machinegunBullettPool.getBullet().initializeEnemyBullet(machinegunShootplace);
	}

	/// <summary>
	/// Moves on to the next stage. After the last stage the stages
	/// are repeated starting from the second one.
	/// </summary>
	public override void nextStage() {
		currentStage++;
		if (currentStage == stages.Length)
			currentStage = 1;
		startStage(currentStage);
	}

	/// <summary>
	/// Called when the gun needs to be enabled (turrets put, target seerker started etc.)
	/// </summary>
	public void setGunEnabled() {
		gunController.setGunEnabled(true);
	}

	/// <summary>
	/// Called when gun needs to be disabled
	/// </summary>
	public void setGunDisabled() {
		gunController.setGunEnabled(false);
	}

	/// <summary>
	/// Gets the current target.
	/// </summary>
	/// <returns>The current target.</returns>
	public ShootableTarget getCurrentTarget() {
		if (currentTarget == null || !currentTarget.isActiveTarget())
			return null;
		return currentTarget;
	}
		
	/// <summary>
	/// Raises the die event.
	/// </summary>
	public override void onDie() {
		base.onDie();
		StartCoroutine(bossDeathRoutine());
	}
		
	/// <summary>
	/// Boss death routine
	/// </summary>
	private IEnumerator bossDeathRoutine() {
		gunController.setGunEnabled(false);
		GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

		GameObject destroyedRobot = Instantiate(destroyedRobotPrefab);
		destroyedRobot.transform.position = transform.position;
		if (transform.rotation.eulerAngles.y == 180f) {
			destroyedRobot.transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
		}
		yield return new WaitForSeconds(5f);
		VictoryConditions.instance.bossKilled();
	}
}
