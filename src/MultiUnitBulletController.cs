/*
 * Launches a fixed set of child bullets together: each one is activated, moved to the start
 * position and started. This bullet itself deactivates after deinitTimeout.
 */
using UnityEngine;

public class MultiUnitBulletController : UnitBulletController {

	[SerializeField]
	private UnitBulletController[] bullets;

	public override void initializeUnitBullet(Transform start) {
		base.initializeUnitBullet(start);

		foreach (UnitBulletController bullet in bullets) {
			bullet.gameObject.SetActive(true);
			bullet.transform.position = start.position;
			// Passing the child's own transform keeps the child's rotation, so only the position
			// comes from start.
			bullet.initializeUnitBullet(bullet.transform);
		}
		Invoke("deinitialize", deinitTimeout);
	}

	/// <summary>
	/// Damage modifiers apply both to this bullet and to each child.
	/// </summary>
	public override void modifyBulletDamage(float modifier) {
		base.modifyBulletDamage(modifier);

		foreach (UnitBulletController bullet in bullets) {
			bullet.modifyBulletDamage(modifier);
		}
	}

	protected override void deinitialize() {
		base.deinitialize();
	}

}
