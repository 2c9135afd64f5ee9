/*
 * Stores unlocked units, items and hero types as persisted boolean flags keyed by a per-kind
 * prefix plus the id mapped through getCryptedId. Unit queries first copy over any unit that
 * BoughtItemsManager reports as bought under "UNIT", then answer from the flag.
 */
using UnityEngine;

public class mBoughtItemsManager: Singleton<mBoughtItemsManager>{

	const string UNIT_SAVE_PREFIX = "jntka";
	const string ITEM_SAVE_PREFIX = "jntká";
	const string HERO_SAVE_PREFIX = "jntkä";

	public bool isUnitUnlocked(int unitId) {

		// Id 0 counts as unlocked with no stored flag.
		if (unitId == 0)
			return true;

		if (PersistedValue.getPersistedInt (UNIT_SAVE_PREFIX + getCryptedId (unitId), 0).getBool() == false && BoughtItemsManager.isBought (unitId, "UNIT")) {
			// Price 0 is reported to the purchase callback for the copied purchase.
			setUnitBought (unitId, 0);	
		}

		return PersistedValue.getPersistedInt (UNIT_SAVE_PREFIX+getCryptedId(unitId), 0).getBool ();
	}

	public void setUnitBought(int unitId, int price) {

		PersistedValue.getPersistedInt (UNIT_SAVE_PREFIX+getCryptedId(unitId), 0).setBool (true);

		// Callbacks for the dependent services

		if (unitId != 0)
			GlobalCallbacksManager.Instance.unitPurchased (unitId, price);
	}

	int getCryptedId(int id) {
		// Example: id 5 maps to (5 + 2) * 13 + 113 = 204; distinct ids map to distinct numbers.
		return (id + 2) * 13 + 113;
	}

	public bool isItemUnlocked(int itemId) {

		if (itemId == 0)
			return true;

		return PersistedValue.getPersistedInt(ITEM_SAVE_PREFIX + getCryptedId(itemId), 0).getBool();
	}

	public void setItemBought(int itemId) {
		PersistedValue.getPersistedInt(ITEM_SAVE_PREFIX + getCryptedId(itemId), 0).setBool(true);
	}

	public bool isHeroTypeUnlocked(int heroId) {
		return PersistedValue.getPersistedInt(HERO_SAVE_PREFIX + getCryptedId(heroId), 0).getBool();
	}

	public void setHeroTypeBought(int heroId) {
		PersistedValue.getPersistedInt(HERO_SAVE_PREFIX + getCryptedId(heroId), 0).setBool(true);
	}
}
