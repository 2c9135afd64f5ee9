/*
 * The player's skins: which are unlocked and the one that is equipped, kept across runs. Unlocking
 * and equipping raise the global skin events.
 */
using UnityEngine;

public class SkinsManager : Singleton<SkinsManager>
{
	/// <summary>
	/// The skin id is appended to the key, so skin 3 is stored under skinUnlocked3 as 1 or 0.
	/// </summary>
	private const string SKIN_UNLOCKED = "skinUnlocked";
	private const string SKIN_EQUIPPED = "skinEquipped";
	/// <summary>
	/// Id stored when nothing is equipped, so a skin with id 0 reads as none equipped.
	/// </summary>
	private const int NO_SKIN = 0;

	public bool isSkinUnlocked(int skinId)
	{
		return PersistedValue.getPersistedInt(SKIN_UNLOCKED + skinId, 0).getBool();
	}

	public void setSkinUnlocked(int skinId)
	{
		PersistedValue.getPersistedInt(SKIN_UNLOCKED + skinId, 0).setBool(true);
		Singleton<GlobalCallbacksManager>.Instance.skinPurchased(skinId);
	}

	public bool isSkinEquipped(int skinId)
	{
		return getEquippedSkin() == skinId;
	}

	/// <summary>
	/// Equipping overwrites the single stored id, which unequips the previous skin; unequipping
	/// clears it only if this skin is the one equipped, and the event fires either way.
	/// </summary>
	public void setSkinEquipped(int skinId, bool equipped)
	{
		if (equipped)
		{
			PersistedValue.getPersistedInt(SKIN_EQUIPPED, NO_SKIN).setValue(skinId);
		}
		else if (isSkinEquipped(skinId))
		{
			PersistedValue.getPersistedInt(SKIN_EQUIPPED, NO_SKIN).setValue(NO_SKIN);
		}
		Singleton<GlobalCallbacksManager>.Instance.skinEquipped(skinId, equipped);
	}

	public bool isAnySkinEquipped()
	{
		return getEquippedSkin() != NO_SKIN;
	}

	private int getEquippedSkin()
	{
		return PersistedValue.getPersistedInt(SKIN_EQUIPPED, NO_SKIN).getValue();
	}
}
