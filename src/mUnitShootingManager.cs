/*
 * Hold-to-shoot state shared over the network. shoot sets the animator's shooting flag; on the
 * authority it also records the change, sends the state as an 'S' message and restarts the refresh
 * timer. The authority then resends the state after 0.2 seconds and doubles the wait each time, so
 * a copy that missed a message catches up without steady traffic. performShoot spawns a pooled
 * bullet at shootplace.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mUnitShootingManager : mNetworkBehaviour, Shootable
{
	Animator animator;
	mUnitRecorder recorder;
	bool shooting;

	[SerializeField] Transform shootplace;
	[SerializeField] mFriendlyBulletController bulletPrefab;
	BulletPool<mFriendlyBulletController> bulletPool;

	// refreshing
	float currentRefreshTime;
	float firstRefreshTime = 0.2f;
	float refreshTime = 5f;


	protected override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
		recorder = GetComponent<mUnitRecorder>();
		bulletPool = new BulletPool<mFriendlyBulletController>(bulletPrefab, null);
	}

	protected virtual void FixedUpdate()
	{
		if (hasAuthority())
		{
			refreshState();
		}
	}

	public virtual void shoot(bool on)
	{
		animator.SetBool("shooting", on);
		shooting = on;
		if (hasAuthority())
		{
			recorder.recordBoolAnimation(UnitBoolAnimationRecord.SHOOTING, on);
			sendShootStateRefreshMessage();
			resetRefreshing();
		}
	}

	public void performShoot()
	{
		bulletPool.getBullet().initializeFriendlyBullet(shootplace, hasAuthority());
	}

	void sendShootStateRefreshMessage()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S').addBooleans(shooting), false, false);
	}

	void refreshState()
	{
		currentRefreshTime += Time.fixedDeltaTime;
		if (currentRefreshTime > refreshTime)
		{
			currentRefreshTime = 0;
			// Example: after a change, resends come 0.2, 0.4, 0.8 and 1.6 seconds apart. Before
			// any change the wait starts at 5, then grows to 10 and 20.
			refreshTime *= 2;
			sendShootStateRefreshMessage();
		}
	}

	void resetRefreshing()
	{
		currentRefreshTime = 0;
		refreshTime = firstRefreshTime;
	}

	protected override void receiveNetworkMessage (mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
			case 'S':
				// Receivers run shoot without authority, so they update the animator but send
				// nothing.
				shoot(message.getNextBoolean());
				break;
		}
	}
}
