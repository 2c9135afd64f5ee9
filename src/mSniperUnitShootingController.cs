/*
 * Player sniper shooting in which the count of successful hits sets each new bullet's range. Only
 * the owner increments the count, and it is shared with other peers through a synchronized value
 * sent as a 'C' message.
 */
using UnityEngine;

public class mSniperUnitShootingController : mAimedCooldownedShootingManager
{

	// Private fields

	private mSynchronizedValue<ushort> succesfulHits;



	// Methods

	protected override void Awake()
	{
		base.Awake();
		succesfulHits = new mSynchronizedValue<ushort>(0, this, sendSuccessfulHitsRefresh, 1f, 3f, true);
	}

	public override void shoot(bool on)
	{
		if (on)
		{
			base.shoot(on);
		}
		else
		{
			// Releasing the trigger only ends the shooting animation; the base stop is not called.
			animator.SetBool("shooting", false);
		}
	}

	public void stopShootIfNotShooting()
	{
		shoot(false);
	}

	public override void performShoot()
	{
		mSniperBulletController bullet = (mSniperBulletController)bulletPool.getBullet();
		// Only the owner's bullets deal damage, though every copy passes the enemyHit callback.
		bullet.initializeSniperBullet(shootplace, hasAuthority(), succesfulHits.getValue(), enemyHit);
	}

	private void enemyHit()
	{
		if (hasAuthority())
			succesfulHits.setValue((ushort)(succesfulHits.getValue () + 1));
	}

	public void sendSuccessfulHitsRefresh()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('C').addUShorts(succesfulHits.getValue()));
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		base.receiveNetworkMessage(message);
		switch (message.getCategory())
		{
		case 'C':
			succesfulHits.updateValue(message.getNextUShort());
			break;
		}
	}

	public void minusAmmo()
	{

	}
}
