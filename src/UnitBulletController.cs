/*
 * Deals its damage to the newHealthCounter of whatever its trigger touches, then impacts, once per
 * flight.
 */
using UnityEngine;

public abstract class UnitBulletController : BulletController {

	[SerializeField]
	protected float damage;

	public virtual void initializeUnitBullet(Transform start) {
		base.initialize(start);
	}

	protected virtual void OnTriggerEnter2D(Collider2D other) {
		if (impacted) {
			return;
		}
		damageTarget(other.gameObject);
		impact();
	}

	public virtual void modifyBulletDamage(float modifier) {
		// The damage is multiplied, so calls compound: 10 modified by 1.5 twice gives 22.5.
		damage *= modifier;
	}

	protected virtual void damageTarget(GameObject target) {
		newHealthCounter health = target.GetComponent<newHealthCounter>();
		if (health != null)
			health.getHit(damage);
	}
}
