/*
 * Adds a stop switch to UnitMovement. While stopped, horizontal velocity is zeroed on every
 * physics step and jump requests are skipped. Vertical velocity is kept, so the unit can still
 * fall.
 */
using UnityEngine;

public class BazookaUnitMovement : UnitMovement {
	private bool stopped = false;

	public void startMoving() {
		stopped = false;
	}

	public void stopMoving() {
		stopped = true;
	}

	protected override void setRunning() {
		if(stopped) {
			if(body.velocity.x != 0f) {
				body.velocity = new Vector2(0, body.velocity.y);
			}
			return;
		}
		base.setRunning();
	}

	protected override void setJumping() {
		if(stopped) {
			return;
		}
		base.setJumping();
	}

}
