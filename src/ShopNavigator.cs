/*
 * Coordinates the shop scene. A static instance lets cards open the confirmation, missing-coins
 * and unit-detail dialogs, and static flags survive scene changes to steer what Start does. from
 * picks where GoBack goes, and toGetCoins opens the coins tab. toHeroDetail is set when leaving
 * for the showroom from hero detail and reopens hero detail instantly on return.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopNavigator : SceneNavigator
{
    public static ShopNavigator instance = null;
    public static int from;
    public static bool toGetCoins;
    /// <summary>
    /// Private, so only showUnitShowroom sets it and only showHeroDetail clears it.
    /// </summary>
    private static bool toHeroDetail;

    [SerializeField] private ShopItemPurchaseConfirmationController confirmationDialog;
    [SerializeField] private CoinsMissingDialog noCoinsDialog;
    [SerializeField] private UnitDetailDialogController unitDetail;
    [SerializeField] private Toggle coinsToggle;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    protected override void Start ()
    {
        base.Start();
        if (toGetCoins)
        {
            goToCoins();
        }

        // Each flag is cleared by the method it triggers, so a later load of the shop starts
        // normally.
        if (toHeroDetail)
        {
            showHeroDetail(true);
        }
    }

    public override void GoBack()
    {
        Singleton<SceneTransitionManager>.Instance.goToScene(from, null);
    }

    public void showItemPurchaseConfirmation(string itemName, int price, Action purchaseCallback)
    {
        confirmationDialog.initialise(itemName, price, purchaseCallback);
    }

    public void showNotEnoughtCoinsDialog(int coinsMissing)
    {
        noCoinsDialog.showDialog(coinsMissing);
    }

    public void goToCoins()
    {
        toGetCoins = false;
        coinsToggle.isOn = true;
    }

    public void showHeroDetail(bool instantly = false)
    {
        toHeroDetail = false;
        if (instantly)
        {
            openHeroDetail();
        }
        else
        {
            // The detail opens as the transition's callback rather than right away.
            Singleton<SceneTransitionManager>.Instance.goToScene(-1, openHeroDetail);
        }
    }

    private void openHeroDetail()
    {
        // The prefab is loaded from Resources on every opening, and its canvas renders through
        // this object's camera.
        Instantiate(Resources.Load<GameObject>("prefabs/ui/HeroDetail")).GetComponent<Canvas>().worldCamera = GetComponent<Camera>();
    }

    public void showUnitDetail(PlayerUnit unit)
    {
        unitDetail.showUnitDetail(unit);
    }

    public void showUnitShowroom(int unitId, bool fromHeroDetail = false)
    {
        toHeroDetail = fromHeroDetail;
        ShowroomController.unitId = unitId;
        Singleton<SceneTransitionManager>.Instance.goToScene(3, null);
    }

    public void showHeroShowroom()
    {
        showUnitShowroom(69, true);
    }
}
