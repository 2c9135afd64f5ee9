/*
 * Medkit thrower that works over the network. Each use creates a kit locally. When this copy has
 * authority and is not a clone, it also sends an 'm' message with the throw point's x and y, and
 * receiveNetworkMessage creates the matching kit on other copies.
 */
using UnityEngine;

public class mMedkitBodyController : mHeroBodyController, Speciable
{
	[SerializeField]
	private Transform throwPlace;
	[SerializeField]
	private GameObject kitPrefab;
	[SerializeField]
	private float cooldown;
	[SerializeField]
	private int kitCount;

	public void doSpecialAbility()
	{
		if (kitCount <= 0)
		{
			return;
		}
		spawnKit(throwPlace.position);
        if (hasAuthority() && !isClone)
        {
            sendNetworkBehaviourMessage(
				getBehaviourMessageBuilder('m')
                .addFloats(throwPlace.position.x, throwPlace.position.y),
			true, false);
        }
	}

	void spawnKit(Vector3 position)
	{
		GameObject kit = Instantiate(kitPrefab);
		kit.transform.position = position;
		kitCount--;
		if (kitCount == 0)
		{
			throwPlace.gameObject.SetActive(false);
		}
	}

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        if (message.getCategory().Equals('m'))
        {
            // Arguments are read left to right, so x is read before y, matching the send order; z
            // is left at 0.
            spawnKit(new Vector3(message.getNextFloat(), message.getNextFloat()));
        }
    }
}
