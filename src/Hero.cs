/*
 * A serializable hero loadout that stores only integer ids for its type and its four equipment
 * items. Every property read looks the item up again through its settings asset. The stat getters
 * add up what the four items contribute and then add the hero type's defaults. The price combines
 * the type's blue coin price with the items' flat and percentage prices.
 */
using System;
                        using UnityEngine;

[Serializable]
public class Hero
{
    /// <summary>
    /// The setters store only `getItemId()`, so every item passed in must be non-null; the type is
    /// kept as its genotype id.
    /// </summary>
    public Hero(HeroType type, HeadItem head, BodyItem body, LegsItem legs, WeaponItem weapon)
    {
        Head = head;
        Body = body;
        Legs = legs;
        Weapon = weapon;
        typeId = type.getGenoType().getId();
    }

    /// <summary>
    /// These ids are the only item state the object keeps, so changing an item's values in settings
    /// changes every hero that uses that id.
    /// </summary>
    private int headId;
    private int bodyId;
    private int legsId;
    private int weaponId;
    private int typeId;

    public HeadItem Head
    {
        get
        {
            return HeadItemSettings.getSettings().getHeadItem(headId);
        }
        set
        {
            headId = value.getItemId();
        }
    }

    public BodyItem Body
    {
        get
        {
            return BodyItemSettings.getSettings().getBodyItem(bodyId);
        }
        set
        {
            bodyId = value.getItemId();
        }
    }

    public LegsItem Legs
    {
        get
        {
            return LegsItemSettings.getSettings().getLegsItem(legsId);
        }
        set
        {
            legsId = value.getItemId();
        }
    }

    public WeaponItem Weapon
    {
        get
        {
            return WeaponItemSettings.getSettings().getWeaponItem(weaponId);
        }
        set
        {
            weaponId = value.getItemId();
        }
    }

    public HeroType getHeroType()
    {
        // The type is rebuilt from the stored id: the id becomes a genotype, which is then looked
        // up in the hero type settings.
        return HeroTypesSettings.getSettings().getHeroType(GenoType.getGenotype(typeId));
    }

    public float getBonusAttack ()
    {
        return Head.getDamage() + Body.getDamage() + Legs.getDamage() + Weapon.getDamage();
    }

    public float getBonusDefense ()
    {
        return Head.getHealth() + Body.getHealth() + Legs.getHealth() + Weapon.getHealth();
    }

    public float getBonusSpeed ()
    {
        // Item speed depends on the hero type, so each item is asked for its speed against the
        // type resolved from `typeId`.
        return Head.getMovementSpeed(getHeroType()) + Body.getMovementSpeed(getHeroType()) + Legs.getMovementSpeed(getHeroType()) + Weapon.getMovementSpeed(getHeroType());
    }

    public float getTotalAttack()
    {
        return getBonusAttack() + getHeroType().getDefaultAttack();
    }

    public float getTotalHealth()
    {
        // Total health is built from the items' health values through `getBonusDefense`, plus the
        // type's default defense.
        return getBonusDefense() + getHeroType().getDefaultDefense();
    }

    public float getTotalSpeed()
    {
        return getBonusSpeed() + getHeroType().getDefaultSpeed();
    }

    public int getBluePrice()
    {
        // When the active scene's build index is 4, the price is zero whatever the equipment.
        if (MainSceneManager.getCurrentBuildIndex() == 4)
        {
            return 0;
        }
        int price = getHeroType().getBlueCoinPrice();
        price += Head.getFlatPrice() + Body.getFlatPrice() + Weapon.getFlatPrice() + Legs.getFlatPrice();
        // Example: a type price of 100 plus flat prices adding up to 20 gives 120. If all four
        // percentage prices are 1, the multiplier is -3 + 4 = 1 and the price stays 120; raising
        // one to 1.5 makes the multiplier 1.5 and the price 180. The int cast truncates toward
        // zero.
        price = (int)(price * (-3f + Head.getPercentagePrice() + Body.getPercentagePrice() + Weapon.getPercentagePrice() + Legs.getPercentagePrice()));
        return price;
    }
}
