/*
 * Fires a bullet in a straight line along its facing. Once it has travelled farther than
 * maxDistance from its start point, it impacts.
 */
using UnityEngine;

public class AimedUnitBulletController : UnitBulletController {

	[SerializeField]
	private float speed;

	[SerializeField]
	protected float maxDistance;

	private Vector3 startPlace;

	public override void initializeUnitBullet(Transform start) {
		// The base call copies the start rotation first, so transform.right below already points
		// the way the shooter faces.
		base.initializeUnitBullet (start);
		
		Vector2 startVelocity = new Vector2(transform.right.x, transform.right.y);
		startVelocity *= speed;
		
		getBody().velocity = startVelocity;

		startPlace = transform.position;
	}

	protected virtual void FixedUpdate() {
		if (impacted) {
			return;
		}
		checkMaxDistance();
	}

	protected virtual void checkMaxDistance() {
		// Distance is measured in the XY plane only. From (0,0) to (3,4) it is 5, which triggers
		// an impact only when maxDistance is below 5.
		float distance = Mathf.Pow(transform.position.x - startPlace.x, 2) + Mathf.Pow(transform.position.y - startPlace.y, 2);
		distance = Mathf.Sqrt(distance);
		if (distance > maxDistance) {
			impact();
		}
	}
}
