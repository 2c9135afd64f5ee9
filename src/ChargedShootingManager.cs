/*
 * Adds a charge level from 0 to 1 to UnitShootingManager. Each physics step drains the charge
 * while discharging and refills it while charging, then shows the level in the unit's UI. An empty
 * charge forces shooting off, and shooting cannot start below 0.1.
 */
using UnityEngine;

public class ChargedShootingManager : UnitShootingManager {
	[SerializeField] private float chargeCapacity = 3.0f;
	[SerializeField] private float rechargeTime = 5.0f;
	private float currentCharge = 1;


	private bool charging = true;
	private bool discharging = false;

	public virtual void charge() {
		charging = true;
		discharging = false;
	}

	public virtual void discharge() {
		charging = false;
		discharging = true;
	}

	private void calculateCharge() {
		if(discharging) {
			// A full charge drains in chargeCapacity seconds, for example 3 seconds at 0.02 s
			// steps removes about 0.0067 per step.
			currentCharge -= Time.fixedDeltaTime / chargeCapacity;
			if(currentCharge <= 0.0f) {
				discharging = false;
				currentCharge = 0;
				shoot(false);
			}
		} else if(charging) {
			// Refilling from empty takes rechargeTime seconds, and the value is clamped at 1,
			// which also ends charging.
			currentCharge += Time.fixedDeltaTime / rechargeTime;
			if(currentCharge > 1.0f) {
				currentCharge = 1.0f;
				charging = false;
			}
		}
		BaseUiManager.instance.getUnitControl().showChargeLevel(currentCharge);
	}

	public override void shoot(bool on) {
		// Only a start request is blocked at low charge; a stop request always passes through.
		if(on && currentCharge < 0.1f) {
			return;
		}
		base.shoot(on);
	}

	protected virtual void FixedUpdate() {
		calculateCharge();
	}

}
