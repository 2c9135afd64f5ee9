/*
 * Runs an enemy's laser on top of EnemyShootingManager. The laser starts off, then charge stops
 * the beam and discharge starts it. Every hit the beam reports damages a newHealthCounter on the
 * collider's object, scaled by how long the hit lasted.
 */
using UnityEngine;

public class AndroidEnemyShootingManager : EnemyShootingManager {
	[SerializeField] private MonoBehaviour laser;
	[SerializeField] private float damagePerSecond;
	private RaycastedBullet raycastedBullet;

	protected override void Awake() {
		// Base setup runs first, then the laser reference is cast; a component that is not a
		// RaycastedBullet makes the cast throw.
		base.Awake();
		raycastedBullet = (RaycastedBullet)laser;
	}

	private void Start() {
		stopRaycast();
		raycastedBullet.setHitListener(onLaserHit);
	}
	
	/// <summary>
	/// Damage is a rate times a duration, for example damagePerSecond 10 and hitTime 0.02 deals
	/// 0.2. Objects without newHealthCounter are ignored.
	/// </summary>
	private void onLaserHit(RaycastHit2D hit, float hitTime) {
		newHealthCounter hp = hit.collider.gameObject.GetComponent<newHealthCounter>();
		if(hp != null) {
			hp.getHit(damagePerSecond * hitTime);
		}
	}

	public void startRaycast() {
		raycastedBullet.setShooting(true);
	}

	public void stopRaycast() {
		raycastedBullet.setShooting(false);
	}

	public void charge() {
		stopRaycast();
	}
	
	public void discharge() {
		startRaycast();
	}

}
