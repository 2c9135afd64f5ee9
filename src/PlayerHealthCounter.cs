/*
 * Shows the player's bar. Unlike the enemy counters, it takes hits whenever counting is on,
 * whether or not the component is enabled.
 */
using UnityEngine;

public class PlayerHealthCounter : newHealthCounter {

    [SerializeField]
    private HealthBar playerHealthBar;

    protected virtual void Awake() {
        setHealthBar(playerHealthBar);
    }

    protected override void Start() {
        base.Start();
    }

	public override void getHit(float damage) {
		if (counting) {
			changeHealth(-damage);
		}
	}

    protected override void die() {
		base.die();
    }
}
