/*
 * Special ability that drops medkits. A player shows the cooldown, sends a 'K' message with the
 * throw position and records the ability, and kits spawn when a 'K' message arrives; a non-player
 * spawns its kit directly. Each spawn uses up one kit, and when the count reaches zero the throw
 * point is hidden and the owner's special button is disabled.
 */
using UnityEngine;

public class mMedkitThrowingController : mNetworkBehaviour, Speciable
{

	// Private fields

	[SerializeField]
	private Transform throwPlace;

	[SerializeField]
	private GameObject kitPrefab;

	[SerializeField]
	private float cooldown;

	[SerializeField]
	private int kitCount;

	[SerializeField]
	private bool isPlayer;

	private mUnitRecorder recorder;



	protected override void Awake()
	{
		base.Awake();
		recorder = GetComponent<mUnitRecorder>();
	}

	// Methods

	public void doSpecialAbility()
	{
		if (isPlayer)
		{
			mUiManager.instance.getUnitControl().showSpecialCooldown(cooldown);
			sendNetworkBehaviourMessage(getBehaviourMessageBuilder('K').addFloats (throwPlace.transform.position.x, throwPlace.transform.position.y), true, true);
			recorder.recordSpecialAbility();
		}
		else
			spawnKit(throwPlace.position);
	}

	private void spawnKit(Vector3 position)
	{
		GameObject spawnedKit = Instantiate(kitPrefab);
		spawnedKit.transform.position = position;
		kitCount--;
		if (kitCount == 0)
		{
			throwPlace.gameObject.SetActive(false);
			if (isPlayer && hasAuthority())
				mUiManager.instance.getUnitControl().setSpecialButtonEnabled(false);
		}
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{
		switch (message.getCategory())
		{
		case 'K':
			// Reads x then y, in the same order the sender wrote them.
			spawnKit(new Vector3(message.getNextFloat(), message.getNextFloat(), 0));
			break;
		}
	}
}
