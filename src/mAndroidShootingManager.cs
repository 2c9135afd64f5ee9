/*
 * Shooting manager for a unit with a charge meter. On the authoritative instance, FixedUpdate
 * drains currentCharge (0 to 1) while discharging and refills it while charging, and shows the
 * level in the UI. charge and discharge switch the raycast laser, and an empty meter stops
 * shooting through the base class. Only the authority applies laser damage.
 */
using UnityEngine;

public class mAndroidShootingManager : mUnitShootingManager
{
	#region Android animations

	bool discharging;

	#endregion
	[SerializeField] MonoBehaviour laser;
	[SerializeField] float damagePerSecond;
	RaycastedBullet raycastedBullet;

	[SerializeField] float chargeCapacity = 3;
	[SerializeField] float rechargeTime = 5;
	/// <summary>
	/// Starts full at 1 while charging is true, so the first refill step clamps it and clears
	/// charging.
	/// </summary>
	float currentCharge = 1;
	bool charging = true;

	#region animation

	public void charge ()
	{
		charging = true;
		discharging = false;
		stopRaycast();
	}

	public void discharge ()
	{
		charging = false;
		discharging = true;
		startRaycast();
	}

	#endregion

	protected override void Awake()
	{
		base.Awake();
		raycastedBullet = (RaycastedBullet)laser;
	}

	void Start()
	{
		stopRaycast();
		raycastedBullet.setHitListener(onLaserHit);
	}

	void calculateCharge()
	{
		if (discharging)
		{
			// Drain rate: a chargeCapacity of 3 empties a full meter in 3 seconds of discharge.
			currentCharge -= Time.fixedDeltaTime / chargeCapacity;
			if (currentCharge <= 0)
			{
				discharging = false;
				currentCharge = 0;
				shoot(false);
			}
		}
		else if (charging)
		{
			// Refill rate: a rechargeTime of 5 fills the meter from 0 to 1 in 5 seconds.
			currentCharge += Time.fixedDeltaTime / rechargeTime;
			if (currentCharge > 1)
			{
				currentCharge = 1;
				charging = false;
			}
		}
		mUiManager.instance.getUnitControl().showChargeLevel(currentCharge);
	}

	public override void shoot(bool on)
	{
		base.shoot(on);
	}

	void onLaserHit(RaycastHit2D hit, float hitTime)
	{
		// Non-authoritative copies still show the laser but deal no damage.
		if (!hasAuthority())
		{
			return;
		}
		mHealthCounter health = hit.collider.gameObject.GetComponent<mHealthCounter>();
		if (health != null)
		{
            health.getHit(damagePerSecond * hitTime);
		}
	}

	public void startRaycast()
	{
		raycastedBullet.setShooting(true);
	}

	public void stopRaycast()
	{
		raycastedBullet.setShooting(false);
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (hasAuthority())
		{
			calculateCharge();
		}
	}
}
