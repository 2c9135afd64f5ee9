/*
 * Checks for the rewards the player has earned outside the game's own screens (offers and
 * rewarded videos): it asks Tapjoy for the currency balance, and mTapjoyManager, which listens for
 * earned currency, adds the coins and shows them.
 */
using UnityEngine;

public class PlayerRewardingManager : Singleton<PlayerRewardingManager>
{
	public void checkForRewards()
	{
		TapjoyUnity.Tapjoy.GetCurrencyBalance();
	}
}
