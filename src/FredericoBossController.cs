/*
 * Lets animation events start and stop the Frederico boss's laser, and silences both lasers at
 * Start. The base controller's Start is held back until startStaging is called. Final death
 * reports the boss kill to VictoryConditions.
 */
using UnityEngine;

public class FredericoBossController : BossController {
	public static FredericoBossController instance;

	[SerializeField]
	private MonoBehaviour laser;
	[SerializeField]
	private MonoBehaviour laserLong;
	private RaycastedBullet raycastedBullet;

	protected override void Awake() {
		base.Awake();
		raycastedBullet = (RaycastedBullet) laser;
		instance = this;
	}

	protected override void Start() {
		performStopRaycast();
		((RaycastedBullet) laserLong).setShooting(false);
	}

	public void performStartRaycast() {
		raycastedBullet.setShooting(true);
	}

	public void performStopRaycast() {
		raycastedBullet.setShooting(false);
	}

	public void startStaging() {
		base.Start();
	}

	public override void onDieFinal() {
		base.onDieFinal();
		VictoryConditions.instance.bossKilled();
	}
}
