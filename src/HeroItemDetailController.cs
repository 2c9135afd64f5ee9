/*
 * Fills in the detail panel for one item: its name, card, description, and signed, colored stats
 * for the current hero type. It also shows genotype silhouettes, ability text and price. The
 * button state follows the item's discovered, unlocked and equipped status. equip either passes an
 * unlocked item to the selection panel as the choice, or buys a locked item with yellow coins,
 * redraws the panel and calls the caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeroItemDetailController : MonoBehaviour {

    [SerializeField]
    private HeroItemSelectionController selectionController;
    [SerializeField]
    private HeroItemCardController itemCard;
    [SerializeField]
    private Text itemName;
    [SerializeField]
    private Text description;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private Text damage;
    [SerializeField]
    private Text speed;
    [SerializeField]
    private Text defense;
    [SerializeField]
    private Color positiveAmountColor;
    [SerializeField]
    private Color negativeAmountColor;
    [SerializeField]
    private Button equipButton;
    [SerializeField]
    private GameObject equippedText;
    [SerializeField]
    private GameObject equipText;
    [SerializeField]
    private Text unlockPriceText;
    [SerializeField]
    private GameObject notDiscovered;
    [SerializeField]
    private GameObject armstrongSil;
    [SerializeField]
    private GameObject baldrickSil;
    [SerializeField]
    private GameObject carlSil;
    [SerializeField]
    private Text abilityText;

    private Item item;
    /// <summary>
    /// This callback is supplied with each showDetail call and runs after a successful purchase.
    /// </summary>
    private System.Action onUnlocked;

    public void showDetail (Item item, System.Action onUnlocked)
    {
        this.onUnlocked = onUnlocked;
        this.item = item;
        gameObject.SetActive(true);
        itemName.text = item.getName();
        itemCard.showItem(item);
        description.text = item.getDescription();
        showStats();
        showSilluetes();
        checkAbility();
        showPrice(item);
        // The button state is set last, after the content has been filled in for the current item.
        setState();
    }

    /// <summary>
    /// Discovery is checked first, then unlock, then equipped; an undiscovered item never reaches
    /// the unlock check.
    /// </summary>
    private void setState ()
    {
        if(item.isDiscovered())
        {
            if(item.isUnlocked())
            {
                if(Singleton<mUserProgressManager>.Instance.getHeroProgress().isItemEquipped(item))
                {
                    setItemEquipped();
                }
                else
                {
                    setItemUnlocked();
                }
            }
            else
            {
                setItemLocked();
            }
        }
        else
        {
            setUnDiscovered();
        }
    }

    private void setUnDiscovered ()
    {
        notDiscovered.SetActive(true);
        equipText.SetActive(false);
        equipButton.interactable = false;
        equippedText.SetActive(false);
        unlockPriceText.transform.parent.gameObject.SetActive(false);
    }

    private void setItemLocked()
    {
        notDiscovered.SetActive(false);
        equipText.SetActive(false);
        // A locked item keeps the button active so equip can buy it, and the unlock price
        // container becomes visible.
        equipButton.interactable = true;
        equippedText.SetActive(false);
        unlockPriceText.transform.parent.gameObject.SetActive(true);
    }

    private void setItemEquipped()
    {
        notDiscovered.SetActive(false);
        equipText.SetActive(false);
        // An equipped item cannot be chosen again, so the button is disabled and only the equipped
        // label shows.
        equipButton.interactable = false;
        equippedText.SetActive(true);
        unlockPriceText.transform.parent.gameObject.SetActive(false);
    }

    private void setItemUnlocked()
    {
        notDiscovered.SetActive(false);
        equipText.SetActive(true);
        equipButton.interactable = true;
        equippedText.SetActive(false);
        unlockPriceText.transform.parent.gameObject.SetActive(false);
    }

    private void checkAbility ()
    {
        // GetType is compared exactly, so only items whose runtime type is exactly BodyItem or
        // WeaponItem show ability text; anything else shows "---".
        if(typeof(BodyItem) == item.GetType() &&((BodyItem)item).hasAbility())
        {
            abilityText.text = ((BodyItem)item).getAbilityText();
        }
        else if (typeof(WeaponItem) == item.GetType() && ((WeaponItem)item).hasAbility())
        {
            abilityText.text = ((WeaponItem)item).getAbilityText();
        }
        else
        {
            abilityText.text = "---";
        }
    }

    private void showStats ()
    {
        HeroType heroType = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero().getHeroType();
        // Speed is measured against the current hero's type. Zero counts as positive, so it
        // appears as "+0" in the positive color.
        if (item.getMovementSpeed(heroType) < 0)
        {
            speed.text = "" + item.getMovementSpeed(heroType);
            speed.color = negativeAmountColor;
        }
        else
        {
            speed.text = "+" + item.getMovementSpeed(heroType);
            speed.color = positiveAmountColor;
        }

        if (item.getDamage() < 0)
        {
            damage.text = "" + item.getDamage();
            damage.color = negativeAmountColor;
        }
        else
        {
            damage.text = "+" + item.getDamage();
            damage.color = positiveAmountColor;
        }

        if (item.getHealth() < 0)
        {
            defense.text = "" + item.getHealth();
            defense.color = negativeAmountColor;
        }
        else
        {
            defense.text = "+" + item.getHealth();
            defense.color = positiveAmountColor;
        }  
    }

    private void showPrice (Item item)
    {
        // A flat price wins when it is above zero. Otherwise a percentage above 1 is shown as a
        // multiplier, so 1.5 appears as "x1.5"; a percentage of 1 or less shows "0".
        if(item.getFlatPrice() > 0)
        {
            priceText.text = "" + item.getFlatPrice();
        }
        else if(item.getPercentagePrice() > 1f)
        {
            priceText.text = "x" + item.getPercentagePrice();
        }
        else
        {
            priceText.text = "0";
        }
    }

    public void equip ()
    {
        if(item.isUnlocked())
        {
            selectionController.itemSelected(item);
        }
        else
        {
            // Coins are checked before the unlock and spent after it. On failure, nothing changes
            // except the error sound and message.
            if (CurrencyManager.GetCurrentMoney() >= item.getYellowCoinPrice())
            {
                Singleton<mUserProgressManager>.Instance.getHeroProgress().unlockItem(item.getItemId());
                CurrencyManager.SpendMoney(item.getYellowCoinPrice());
                Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP, 0.3f);
                // showDetail is run again so the panel switches to the unlocked state and its
                // button becomes the equip action.
                showDetail(item, onUnlocked);
                ToastMessageManager.showMessage(item.getName() + " unlocked!");
                Singleton<GlobalCallbacksManager>.Instance.heroItemPurchased(item.getItemId(), item.getType(), item.getYellowCoinPrice());
                // The callback runs last; the selection card uses it to redraw itself as unlocked.
                onUnlocked();
            }
            else
            {
                Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR, 0.15f);
                ToastMessageManager.showMessage("Not enough coins");
            }
        }
    }

    private void showSilluetes ()
    {
        // Each silhouette shows whether the item fits that genotype.
        armstrongSil.SetActive(item.isSupportedByGenotype(GenoType.ARMSTRONG));
        baldrickSil.SetActive(item.isSupportedByGenotype(GenoType.BALDRICK));
        carlSil.SetActive(item.isSupportedByGenotype(GenoType.CARL));
    }

    public void hideDetail ()
    {
        gameObject.SetActive(false);
    }
}
