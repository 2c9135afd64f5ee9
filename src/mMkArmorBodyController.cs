/*
 * Special ability for an armored body: it makes the unit invulnerable and shows a force shield for
 * shieldDuration seconds. The owner sends 'S' so other peers run the same ability. The health
 * counter is found in initialiseBody, and the invulnerability step is skipped if there is none.
 */
using UnityEngine;

public class mMkArmorBodyController : mHeroBodyController, Speciable
{

	// Private fields

	private mHealthCounter healthCounter;

	[SerializeField]
	private float shieldDuration;
	[SerializeField]
	private GameObject forceShieldObject;



	// Methods

	public void doSpecialAbility()
	{
		if (healthCounter != null)
			healthCounter.setInvulnerable(true);
		forceShieldObject.SetActive(true);
		Invoke("stopShield", shieldDuration);

		// Receiving peers lack authority, so running the ability on receipt does not send the
		// message back.
		if (hasAuthority())
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S'));
	}

	private void stopShield()
	{
		if (healthCounter != null)
			healthCounter.setInvulnerable(false);
		forceShieldObject.SetActive(false);
	}

	public override void initialiseBody(BodyItem item, GameObject unitObject, GroundChecker groundChecker)
	{
		base.initialiseBody(item, unitObject, groundChecker);
		healthCounter = unitObject.GetComponent<mHealthCounter>();
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		if (message.getCategory().Equals('S'))
			doSpecialAbility();
	}

}
