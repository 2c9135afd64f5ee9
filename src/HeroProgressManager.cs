/*
 * The player's hero: whether it is unlocked (its rescue mission completed), the current hero with
 * its equipped items, the hero types and items unlocked (through mBoughtItemsManager)
 * and the items discovered. All of it is kept across runs.
 */
using UnityEngine;

public class HeroProgressManager
{
	private const string HERO_HEAD = "heroHead";
	private const string HERO_BODY = "heroBody";
	private const string HERO_LEGS = "heroLegs";
	private const string HERO_WEAPON = "heroWeapon";
	private const string ITEM_DISCOVERED = "itemDiscovered";
	private const int NOT_SET = -1;

	/// <summary>
	/// Tracks the discovery of each item not yet discovered, so that the mission or co-op result
	/// that discovers it records it.
	/// </summary>
	public void init()
	{
		foreach (HeadItemStruct item in HeadItemSettings.getSettings().getHeadItems())
		{
			trackDiscovery(item.headItem);
		}
		foreach (BodyItemStruct item in BodyItemSettings.getSettings().getBodyItems())
		{
			trackDiscovery(item.bodyItem);
		}
		foreach (LegsItemStruct item in LegsItemSettings.getSettings().getLegsItems())
		{
			trackDiscovery(item.legsItem);
		}
		foreach (WeaponItemStruct item in WeaponItemSettings.getSettings().getWeaponItems())
		{
			trackDiscovery(item.weaponItem);
		}
	}

	private void trackDiscovery(Item item)
	{
		if (!item.isDiscovered())
		{
			int itemId = item.getItemId();
			item.trackDiscovery(() => discoverItem(itemId));
		}
	}

	/// <summary>
	/// The hero is unlocked once the hero rescue mission has been completed.
	/// </summary>
	public bool isHeroUnlocked()
	{
		foreach (Level level in LevelsSettings.getSettings().getLevels())
		{
			if (level.level.type == LevelSettings.LevelType.HERO_RESCUE && LevelsProgressManager.getStarsAchieved(level.level.buildIndex) > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The hero of the one genotype the game unlocks (ARMSTRONG) with the saved items; a slot never
	/// equipped holds the hero type's default item.
	/// </summary>
	public Hero getCurrentHero()
	{
		HeroType type = HeroTypesSettings.getSettings().getHeroType(GenoType.ARMSTRONG);

		HeadItem head = HeadItemSettings.getSettings().getHeadItem(PersistedValue.getPersistedInt(HERO_HEAD, NOT_SET).getValue());
		BodyItem body = BodyItemSettings.getSettings().getBodyItem(PersistedValue.getPersistedInt(HERO_BODY, NOT_SET).getValue());
		LegsItem legs = LegsItemSettings.getSettings().getLegsItem(PersistedValue.getPersistedInt(HERO_LEGS, NOT_SET).getValue());
		WeaponItem weapon = WeaponItemSettings.getSettings().getWeaponItem(PersistedValue.getPersistedInt(HERO_WEAPON, NOT_SET).getValue());

		return new Hero(type,
			head != null ? head : type.getDefaultHeadItem(),
			body != null ? body : type.getDefaultBodyItem(),
			legs != null ? legs : type.getDefaultLegsItem(),
			weapon != null ? weapon : type.getDefaultWeaponItem());
	}

	public void EquipItem(ItemType type, Item item)
	{
		if (type == ItemType.HEAD)
		{
			PersistedValue.getPersistedInt(HERO_HEAD, NOT_SET).setValue(item.getItemId());
		}
		else if (type == ItemType.BODY)
		{
			PersistedValue.getPersistedInt(HERO_BODY, NOT_SET).setValue(item.getItemId());
		}
		else if (type == ItemType.LEGS)
		{
			PersistedValue.getPersistedInt(HERO_LEGS, NOT_SET).setValue(item.getItemId());
		}
		else if (type == ItemType.WEAPON)
		{
			PersistedValue.getPersistedInt(HERO_WEAPON, NOT_SET).setValue(item.getItemId());
		}
	}

	/// <summary>
	/// True when the current hero wears this item in the item's own slot.
	/// </summary>
	public bool isItemEquipped(Item item)
	{
		Hero hero = getCurrentHero();
		if (item is HeadItem)
		{
			return hero.Head.getItemId() == item.getItemId();
		}
		if (item is BodyItem)
		{
			return hero.Body.getItemId() == item.getItemId();
		}
		if (item is LegsItem)
		{
			return hero.Legs.getItemId() == item.getItemId();
		}
		if (item is WeaponItem)
		{
			return hero.Weapon.getItemId() == item.getItemId();
		}
		return false;
	}

	public void unlockHeroType(int genotypeId)
	{
		Singleton<mBoughtItemsManager>.Instance.setHeroTypeBought(genotypeId);
	}

	public void unlockItem(int itemId)
	{
		Singleton<mBoughtItemsManager>.Instance.setItemBought(itemId);
	}

	public bool isItemUnlocked(int itemId)
	{
		return Singleton<mBoughtItemsManager>.Instance.isItemUnlocked(itemId);
	}

	public bool isItemDiscovered(int itemId)
	{
		return PersistedValue.getPersistedInt(ITEM_DISCOVERED + itemId, 0).getBool();
	}

	public void discoverItem(int itemId)
	{
		PersistedValue.getPersistedInt(ITEM_DISCOVERED + itemId, 0).setBool(true);
	}
}
