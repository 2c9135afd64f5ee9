/*
 * Base asset for a hero equipment item, holding an editor-set id, rarity, prices and stats, which
 * genotypes may wear it, and the unlock and discovery checks. Unlock and discovery state comes
 * from mUserProgressManager's hero progress, and both checks write back to it: a free item is
 * unlocked on its first check, and an item whose strategy reports discovery is recorded as
 * discovered. Subclasses name their slot through getType and add their prefabs.
 */
using System;
using UnityEngine;

public abstract class Item : ScriptableObject {

    [SerializeField]
    [Header("General:")]
    private int itemId;
    [SerializeField]
    private string itemName;
    [SerializeField]
    private ItemRarity rarity;
    [SerializeField]
    private Sprite outgameImage;
    [SerializeField]
    private string description;

    [SerializeField]
    [Header("Unlock settings:")]
    private int yellowCoinPrice;
    [SerializeField]
    [Header("Unlock settings:")]
    private HeroItemDiscoverStrategy discoverStrategy;

    [Header("Stats:")]
    [SerializeField]
    private int damage;
    [SerializeField]
    private int movementSpeed;
    [SerializeField]
    private float health;
    [SerializeField]
    private int flatPrice;

    [SerializeField]
    [Header("Genotypes:")]
    private bool armstrong;
    [SerializeField]
    private bool baldrick;
    [SerializeField]
    private bool carl;

    /// <summary>
    /// Defaults to 1 for assets that never set it.
    /// </summary>
    [SerializeField]
    private float percentagePrice = 1f;

    public bool isUnlocked() {
        bool unlocked = Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemUnlocked(getItemId());
        if (!unlocked && yellowCoinPrice == 0) {
            Singleton<mUserProgressManager>.Instance.getHeroProgress().unlockItem(getItemId());
            return true;
        }
        return unlocked;
    }

    /// <summary>
    /// Unlocked items and items without a strategy always count as discovered; otherwise saved
    /// progress is read first, and the strategy's live result is saved once it passes.
    /// </summary>
    public virtual bool isDiscovered() {
        if (isUnlocked() || discoverStrategy == null) {
            return true;
        }
        bool itemDiscovered = Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemDiscovered(getItemId());
        if (!itemDiscovered && discoverStrategy.isDiscovered()) {
            Singleton<mUserProgressManager>.Instance.getHeroProgress().discoverItem(itemId);
            return true;
        }
        return itemDiscovered;
    }

    public virtual string getType() {
        return "base";
    }

    /// <summary>
    /// Callers must only use this for items that have a discover strategy.
    /// </summary>
    public string getDiscoveryMessage() {
        return discoverStrategy.getDiscoveryMessage();
    }

    public void trackDiscovery(Action onDiscovered) {
        discoverStrategy.trackDiscovery(onDiscovered);
    }

    public bool canPurchase() {
        return true;
    }

    public string getName() {
        return itemName;
    }

    public string getDescription() {
        return description;
    }

    public ItemRarity getRarity() {
        return rarity;
    }

    public int getYellowCoinPrice() {
        return yellowCoinPrice;
    }

    public float getDamage() {
        return damage;
    }

    /// <summary>
    /// Scaled by the hero type: a speed of 4 with a coefficient of 1.5 gives 6.
    /// </summary>
    public float getMovementSpeed(HeroType heroType) {
        return movementSpeed * heroType.getSpeedCoeficient();
    }

    public float getHealth() {
        return health;
    }

    public int getItemId() {
        return itemId;
    }

    public Sprite getOutgameSprite() {
        return outgameImage;
    }

    public int getFlatPrice() {
        return flatPrice;
    }

    public float getPercentagePrice() {
        return percentagePrice;
    }

    /// <summary>
    /// Items are equal when their ids match, whatever their subclass, and so are their hash codes.
    /// </summary>
    public override bool Equals(object other) {
        if (!(other is Item)) {
            return false;
        }
        return ((Item)other).getItemId() == itemId;
    }

    public override int GetHashCode() {
        return itemId.GetHashCode();
    }

    /// <summary>
    /// Each genotype maps to its own checkbox, and any other value throws.
    /// </summary>
    public bool isSupportedByGenotype(GenoType type) {
        if (type == GenoType.ARMSTRONG) {
            return armstrong;
        }
        if (type == GenoType.BALDRICK) {
            return baldrick;
        }
        if (type == GenoType.CARL) {
            return carl;
        }
        throw new Exception("Co toje??!!");
    }

}
