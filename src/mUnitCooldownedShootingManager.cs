/*
 * Shooting with a cooldown. Each shoot(true) calls shootOnce, which sets the animator trigger. On
 * the authority it also records the trigger, shows the cooldown in the UI and sends an 'S' message
 * so other copies replay the trigger. performShoot takes a bullet from the pool and starts it at
 * shootplace.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mUnitCooldownedShootingManager : mNetworkBehaviour, Shootable
{
	protected Animator animator;
	protected mUnitRecorder recorder;
	bool shooting;

	[SerializeField]
	protected Transform shootplace;
	[SerializeField]
	mFriendlyBulletController bulletPrefab;
	[SerializeField]
	float cooldown;

	protected BulletPool<mFriendlyBulletController> bulletPool;

	protected override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
		bulletPool = new BulletPool<mFriendlyBulletController>(bulletPrefab, null);
		recorder = GetComponent<mUnitRecorder>();
	}

	public virtual void performShoot()
	{
		bulletPool.getBullet().initializeFriendlyBullet(shootplace, hasAuthority());
	}

	public virtual void shoot(bool on)
	{
		// shoot(false) does nothing; only a press fires.
		if (on)
		{
			shootOnce();
		}
	}

	protected virtual void shootOnce()
	{
		animator.SetTrigger("shooting");
		if (hasAuthority())
		{
			recorder.recordTriggerAnimation(UnitTriggerAnimationRecord.SHOOTING);
			mUiManager.instance.getUnitControl().showShootCooldown(cooldown);
			// Sent only by the authority, so receivers that run shootOnce do not resend it.
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S'), false, false);
		}
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
			case 'S':
				shootOnce();
				break;
		}
	}
}
