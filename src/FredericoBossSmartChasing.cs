using UnityEngine;

/// <summary>
/// Unique class for Frederico boss chasing routine.
/// The reason why it is not in stages is his second stage requires sepcial chasing.
/// </summary>
public class FredericoBossSmartChasing : EnemySmartDistanceKeepingChasing {

	// how long boss should run away from the player before trying to hit
	[SerializeField]
	private float changeDirectionTime;

	// current time passed after he started running away
	private float currentMovingAwayTime;

	// whether direction of running away should be ajusted so that 
	// the boss does not run constantly into the one direction
	private bool hasChangedDirection;
	private bool runningAwayRight;



	/// <summary>
	/// Check if boss should jump
	/// </summary>
	protected override bool shouldJump() {
		bool shouldJump = base.shouldJump();
		if (!shouldJump)
			return false;

		// jump when desired x distance in not reached and player has jumped
		if (Mathf.Abs(target.transform.position.x - transform.position.x) > desiredMaxXDistance)
			return false;

		return true;
	}

	/// <summary>
	/// Perform jump
	/// </summary>
	protected override void jump() {
		base.jump();
		// adjust jump speed so that Frederico can reach the player
		body.velocity = new Vector2(body.velocity.x, getJumpSpeed());
	}

	/// <summary>
	/// Gets the jump speed.
	/// </summary>
	/// <returns>The jump speed.</returns>
	private float getJumpSpeed() {
		return Mathf.Sqrt((target.transform.position.y - transform.position.y) * jumpSpeed);
	}

	/// <summary>
	/// Move away from the player
	/// </summary>
	protected override void moveAway() {
		if (currentMovingAwayTime < changeDirectionTime) {
			base.moveAway();
			currentMovingAwayTime += Time.fixedDeltaTime;
		} else {
			// after ajusting direction run in that direction
			if (!hasChangedDirection) {
				hasChangedDirection = true;

				runningAwayRight = transform.position.x < target.transform.position.x;
			}

			if (runningAwayRight)
				runRight();
			else
				runLeft();
		}
	}

	protected override bool shouldMoveAway() {
		// currentMovingAwayTime should be decreased on start so that the boss does not run away
		bool shouldMoveAway = base.shouldMoveAway();
		if (!shouldMoveAway && currentMovingAwayTime > 0f) {
			currentMovingAwayTime -= Time.fixedDeltaTime;

			//adjust direction
			hasChangedDirection = false;
		}
		return shouldMoveAway;
	}
}
