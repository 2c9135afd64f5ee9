/*
 * Counts all damage taken and, on death, rewards by that total as a share of max health.
 */
using UnityEngine;

public class DummyHealthCounter : newHealthCounter {
	
	[SerializeField]
    private HealthBar enemyHealthBar;	

    private float damageTaken = 0;
	
	protected virtual void Awake() {
		damageTaken = 0;
		setHealthBar(enemyHealthBar);
	}

	/// <summary>
	/// Checking here as well stops rewards from being paid twice, since base.die returning early
	/// would not stop the lines below it.
	/// </summary>
	protected override void die () {
        if (dead) {
            return;
        }
		
		base.die();
		
		Rewardable[] rewards = GetComponents<Rewardable>();
		foreach (Rewardable reward in rewards) {
			// Overkill damage counts: hits of 60 and 70 against 100 max health give a reward of
			// 1.3.
			reward.reward(damageTaken/maxHealth);
		}
	}

	public override void getHit(float damage) {
		if (enabled && counting) {
			damageTaken += damage;
			changeHealth(-damage);
		}
	}
}
