/*
 * Sniper bullet whose range moves from earlyMaxDistance toward lateMaxDistance as the shooter's
 * successful hits grow, and which calls back when it damages something that has a health counter.
 */
using UnityEngine;
using System;

public class mSniperBulletController : mAimedFriendlyBulletController 
{

	// Private fields

	[SerializeField]
	protected float earlyMaxDistance;
	[SerializeField]
	protected float lateMaxDistance;
	[SerializeField]
	private int hitsToMinRange;

	private Action targetHit;



	// Methods

	public void initializeSniperBullet(Transform start, bool doesDamage, int successfulHits, Action targetHit)
	{
		base.initializeFriendlyBullet(start, doesDamage);
		this.targetHit = targetHit;
		// For example, 2 of 4 hits gives the midpoint; Lerp clamps the range once hits reach or
		// pass hitsToMinRange.
		maxDistance = Mathf.Lerp(earlyMaxDistance, lateMaxDistance, (float)successfulHits / (float)hitsToMinRange);
	}

	protected override void damageTarget(GameObject target)
	{
		base.damageTarget(target);
		if (target.GetComponent<mHealthCounter>() != null)
		{
			targetHit();
		}
	}
}
