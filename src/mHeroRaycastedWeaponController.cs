/*
 * Runs a hero's laser weapon: a shot turns the raycasted beam on, a timer turns it off after
 * laserDuration, and each reported hit damages the target by damagePerSecond times the hit time.
 * The owning player sends 'r' so other peers start the beam and 'n' when it stops, and clones deal
 * half damage.
 */
using UnityEngine;

public class mHeroRaycastedWeaponController : mCooldownedHeroWeapon
{

	// Private fields

	[SerializeField]
	private MonoBehaviour laser;

	[SerializeField]
	private float damagePerSecond;

	private RaycastedBullet raycastedBullet;

	[SerializeField]
	private float laserDuration;

	private bool laserOn;



	protected override void Awake()
	{
		base.Awake();
		raycastedBullet = (RaycastedBullet)laser;
	}



	// Methods

	protected virtual void Start()
	{
		stopRaycast ();
		raycastedBullet.setHitListener(onLaserHit);
	}

	public override void initialise(Hero hero, Animator animator, mUnitRecorder recorder, UnitRotator rotator, bool isClone)
	{
		base.initialise(hero, animator, recorder, rotator, isClone);
		// For example, a base of 10 with heroDamage 2 and a modifier of 1.5 gives 30 per second,
		// or 15 for a clone.
		damagePerSecond *= heroDamage * WEAPON_DAMAGE_MODIFIER;
		if (isClone)
			damagePerSecond *= 0.5f;
	}

	public override void shoot (bool on)
	{
		base.shoot(on);
		if (on)
		{
			Invoke("stopRaycast",laserDuration);
			if (!isClone && hasAuthority ())
				Invoke ("sendRaycastRefresh", 0.1f);
		}
	}

	private void onLaserHit(RaycastHit2D hit, float hitTime)
	{
		// Only the owner or a clone applies damage, so a hit seen on another peer's copy of this
		// weapon is not counted twice.
		if (!isClone && !hasAuthority())
			return;

		mHealthCounter healthCounter = hit.collider.gameObject.GetComponent<mHealthCounter> ();
		if (healthCounter != null)
		{
			healthCounter.getHit(damagePerSecond * hitTime);
		}
	}

	public override void performShoot()
	{
		startRaycast ();

	}

	public void startRaycast()
	{
		laserOn = true;
		raycastedBullet.setShooting(true);
	}

	private void sendRaycastRefresh()
	{
		sendNetworkBehaviourMessage(getBehaviourMessageBuilder('r'));
	}

	public void stopRaycast()
	{
		laserOn = false;
		raycastedBullet.setShooting(false);
		if (!isClone && hasAuthority ()) {
			sendNetworkBehaviourMessage (getBehaviourMessageBuilder ('n'));
		}

	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		base.receiveNetworkMessage(message);
		switch (message.getCategory())
		{
		case 'n':
			stopRaycast();
			break;
		case 'r':
			if (!laserOn)
				shoot(true);
			break;
		}
	}

	public override void onDie()
	{
		stopRaycast();
	}


}
