/*
 * Shoots for a co-op hero's weapon: initialise binds the animator, recorder and rotator and builds
 * a bullet pool. shoot sets the animation and, on the owner's non-clone side, records it and sends
 * the state, which the other side applies through receiveNetworkMessage; the owner then resends it
 * at growing intervals. Clones shoot locally with halved damage.
 */
using UnityEngine;



public partial class mHeroWeaponController : mHeroBodyItemController, Dieable
{

	// Const fields

	protected const float WEAPON_DAMAGE_MODIFIER = 3.5f;



	// Private fields

	[SerializeField]
	protected Transform shootplace;

	[SerializeField]
	protected mFriendlyBulletController bulletPrefab;

	protected BulletPool<mFriendlyBulletController> bulletPool;

	protected Animator animator;

	protected mUnitRecorder recorder;

	protected UnitRotator rotator;

	protected float heroDamage;

	private bool shooting;

	protected bool isClone;

	private float currentRefreshTime;

	private float firstRefreshTime = 0.2f;
	private float refreshTime = 5;



	// Methods

	public virtual void initialise(Hero hero, Animator animator, mUnitRecorder recorder, UnitRotator rotator, bool  isClone)
	{
		this.animator = animator;
		this.recorder = recorder;
		this.rotator = rotator;
		setHero(rotator);
		heroDamage = hero.getTotalAttack();
		bulletPool = new BulletPool<mFriendlyBulletController>(bulletPrefab, modifyBulletDamage);
		this.isClone = isClone;
		if (isClone)
		{
			disableNetworking();
		}
	}

	/// <summary>
	/// Passed to the bullet pool; sets 3.5 times the hero's attack, so an attack of 10 gives 35.
	/// </summary>
	private void modifyBulletDamage(mFriendlyBulletController bullet)
	{
		bullet.modifyBulletDamage(WEAPON_DAMAGE_MODIFIER * heroDamage);
	}

	public virtual void shoot(bool on)
	{
		shooting = on;
		animator.SetBool("shooting", on);
		if (!isClone && hasAuthority())
		{
			if (recorder != null)
				recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTING, on);
			sendRefreshMessage();
			// Restarts the resend timer at 0.2 seconds so a new state is repeated soon after.
			resetRefreshing();
		}
	}

	public virtual void performShoot()
	{
		if (!isClone)
			bulletPool.getBullet().initializeFriendlyBullet(shootplace, hasAuthority());
		else
		{
			mFriendlyBulletController bullet = bulletPool.getBullet();
			bullet.initializeFriendlyBullet(shootplace, true);
			bullet.halveDamage();
		}
	}

	protected virtual void FixedUpdate()
	{
		if (!isClone && hasAuthority())
			refreshState();
	}

	public virtual void stopShootIfNotShooting()
	{
	}

	public virtual void setAim(float value)
	{
	}

	protected virtual void sendRefreshMessage()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('s').addBooleans(shooting));
	}

	/// <summary>
	/// Resend delays double each time: 0.2, 0.4, then 0.8 seconds after a change, until the next
	/// shoot resets them.
	/// </summary>
	private void refreshState()
	{
		currentRefreshTime += Time.fixedDeltaTime;
		if (currentRefreshTime > refreshTime)
		{
			currentRefreshTime = 0;
			refreshTime *= 2;
			sendRefreshMessage();
		}
	}

	private void resetRefreshing()
	{
		currentRefreshTime = 0;
		refreshTime = firstRefreshTime;
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
		case 's':
			shoot(message.getNextBoolean());
			break;
		}
	}

	public virtual void onDie()
	{
		
	}

	public virtual void onDieFinal()
	{

	}

}
