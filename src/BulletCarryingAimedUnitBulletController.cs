/*
 * When it impacts, this bullet wakes a second, pre-assigned bullet at its own position and
 * rotation. Every damage modifier it receives is passed on to that bullet too.
 */
using UnityEngine;

public class BulletCarryingAimedUnitBulletController : AimedUnitBulletController {

	[SerializeField]
	private UnitBulletController carriedBullet;
	
	protected override void impact() {
		base.impact();
		carriedBullet.gameObject.SetActive(true);
		carriedBullet.initializeUnitBullet(transform);
	}

	public override void modifyBulletDamage (float modifier) {
		base.modifyBulletDamage(modifier);
		carriedBullet.modifyBulletDamage(modifier);
	}

}
