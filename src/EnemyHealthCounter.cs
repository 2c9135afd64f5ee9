/*
 * Ignores hits while the component is disabled or not counting. On death it pays every Rewardable
 * a full reward of 1, once.
 */
using UnityEngine;

public class EnemyHealthCounter : newHealthCounter {
	
	[SerializeField]
	private HealthBar enemyHealthBar;
	
	protected virtual void Awake() {
		setHealthBar(enemyHealthBar);
	}
	
	protected override void Start() {
		base.Start();
	}

	/// <summary>
	/// Without this check a second call would pay rewards again, because base.die returning early
	/// does not stop the code after it.
	/// </summary>
	protected override void die () {
        if (dead) {
            return;
        }
		
		base.die();
		
		Rewardable[] rewards = GetComponents<Rewardable>();
		foreach (Rewardable reward in rewards) {
			reward.reward(1);
		}
	}

	public override void getHit(float damage) {
		if (enabled && counting) {
			changeHealth(-damage);
		}
	}
}
