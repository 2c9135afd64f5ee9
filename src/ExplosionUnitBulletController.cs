/*
 * A short-lived area bullet. It damages every collider that enters its trigger, then impacts on
 * the next physics step after a hit, or on the third step at the latest.
 */
using UnityEngine;

public class ExplosionUnitBulletController : UnitBulletController {

	private Collider2D collidr;

	private int currentFrameSpan;

	private bool hit;

	protected override void Awake() {
		base.Awake();
		collidr = GetComponent<Collider2D>();
	}

	public override void initializeUnitBullet(Transform start) {
		base.initializeUnitBullet(start);
		currentFrameSpan = 0;
		hit = false;
	}

	protected virtual void FixedUpdate() {
		if (impacted) {
			return;
		}
		currentFrameSpan++;
		// The counter reaches 3 on the third FixedUpdate, so with no hit the blast lasts three
		// steps.
		if (hit || currentFrameSpan > 2) {
			impact();
		}
	}

	/// <summary>
	/// Unlike the base class, it does not impact here, so several targets that enter in one step
	/// are all damaged.
	/// </summary>
	protected override void OnTriggerEnter2D(Collider2D other) {
		if (impacted) {
			return;
		}

		hit = true;
		newHealthCounter health = other.gameObject.GetComponent<newHealthCounter>();
		if (health != null)
			health.getHit(damage);
	}
}
