/*
 * Shows one unit's details, preview and owned state, and handles the buy button. An unlocked unit
 * opens the showroom; otherwise the player's coins decide between a purchase confirmation and the
 * missing-coins dialog, both shown through the shop navigator. Confirming spends the coins,
 * unlocks the unit and redraws the dialog through showUnitDetail.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitDetailDialogController : MonoBehaviour
{
    [SerializeField] private Text unitName;
    [SerializeField] private Text attack;
    [SerializeField] private Text defense;
    [SerializeField] private Text speed;
    [SerializeField] private Text description;
    [SerializeField] private RectTransform previewContainer;
    private GameObject preview;
    private PlayerUnit unit;

    [SerializeField] private GameObject unlockedText;
    [SerializeField] private GameObject lockedText;
    [SerializeField] private Text bluPrice;
    [SerializeField] private Text yellowPrice;

    public void showUnitDetail(PlayerUnit unit)
    {
        this.unit = unit;
        gameObject.SetActive(true);
        unitName.text = unit.UnitName;
        // Turns each "<br>" into a line break; a null description is assigned as it is.
        description.text = unit.Description != null ? unit.Description.Replace("<br>", "\n") : unit.Description;
        attack.text = string.Empty + unit.Attack;
        defense.text = string.Empty + unit.Defense;
        speed.text = string.Empty + unit.Speed;
        bluPrice.text = string.Empty + unit.Price;
        yellowPrice.text = string.Empty + unit.ShopPrice;

        // Only one preview lives at a time, because the old one is destroyed before the new copy
        // is made.
        if (preview != null)
        {
            Destroy(preview);
        }

        preview = Instantiate(unit.UIPreview);
        preview.GetComponent<RectTransform>().SetParent(previewContainer, false);

        unlockedText.SetActive(Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.UnitId));
        lockedText.SetActive(!Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.UnitId));
    }

    public void buyClicked()
    {
        if (Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.UnitId))
        {
            ShopNavigator.instance.showUnitShowroom(unit.UnitId);
        }
        else if(CurrencyManager.GetCurrentMoney() >= unit.ShopPrice)
        {
            // Having exactly the price is enough, since the check is >=.
            ShopNavigator.instance.showItemPurchaseConfirmation(unit.UnitName, unit.ShopPrice, purchaseUnit);
            hideDetail();
        }
        else
        {
            // The missing amount is price minus coins, e.g. 500 - 320 = 180.
            ShopNavigator.instance.showNotEnoughtCoinsDialog(unit.ShopPrice - CurrencyManager.GetCurrentMoney());
            hideDetail();
        }
    }

    /// <summary>
    /// Reads the unit field when the confirmation fires, so it buys the unit shown last. Calling
    /// showUnitDetail at the end refreshes the texts for the new owned state.
    /// </summary>
    private void purchaseUnit()
    {
        CurrencyManager.SpendMoney(unit.ShopPrice);
        Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP, 0.3f);
        Singleton<mUserProgressManager>.Instance.unlockUnit(unit.UnitId);
        ToastMessageManager.showMessage(unit.UnitName + " unlocked");
        showUnitDetail(unit);
    }

    public void hideDetail()
    {
        gameObject.SetActive(false);
    }
}
