/*
 * Drives Tapjoy placements. While enabled it listens to Tapjoy events, and on connect success it
 * creates and preloads every placement and requests app-launch content, which is shown when ready
 * only if build index 0 is the current scene. Each SetPlacement method lazily creates its
 * placement and requests content when none is ready, so the show methods call them first. Earned
 * currency goes to the coin balance with a coins dialog, and purchase and reward action requests
 * are only completed.
 */
using UnityEngine;
using TapjoyUnity;

public class mTapjoyManager : Singleton<mTapjoyManager> {

    /// <summary>
    /// Placements start null and are created on demand by the SetPlacement methods or by the
    /// connect handler.
    /// </summary>
    TJPlacement AppLaunchPlacement, ShopLaunchPlacement, MissionSelectPlacement, MultiLobbyPlacement, MissionSelectPlacementAdsOn, VideoAdPlacement, OfferwallPlacement;
    bool isConnected;

    public void initialise() {
    }

    /// <summary>
    /// The second call requests fresh content once the shown content is no longer ready.
    /// </summary>
    public void showOfferwall() {
        SetPlacementOfferwall();
        OfferwallPlacement.ShowContent();
        SetPlacementOfferwall();
    }

    /// <summary>
    /// Needs VideoAdPlacement to exist already, created by the connect handler or by
    /// canPlayRewardedVideo.
    /// </summary>
    public void playRewardedVideo() {
        VideoAdPlacement.ShowContent();
    }

    /// <summary>
    /// Also starts a content request when none is ready, so polling this method preloads the video.
    /// </summary>
    public bool canPlayRewardedVideo() {
        SetPlacementVideoAd();
        return VideoAdPlacement.IsContentReady();
    }

    public void ShowPlacementAppLaunch() {
        if (AppLaunchPlacement == null) {
            AppLaunchPlacement = TJPlacement.CreatePlacement("APP_LAUNCH");
        }
        AppLaunchPlacement.RequestContent();
    }

    /// <summary>
    /// Content is shown only if it is already loaded; otherwise this call only starts a request for
    /// a later call.
    /// </summary>
    public void ShowPlacementShopLaunch() {

        SetPlacementShopLaunch();
        if (ShopLaunchPlacement.IsContentReady())
            ShopLaunchPlacement.ShowContent();

    }

    public void ShowPlacementMultiLobby() {

        SetPlacementMLobby();
        if (MultiLobbyPlacement.IsContentReady())
            MultiLobbyPlacement.ShowContent();

    }

    /// <summary>
    /// Uses MISSION_SELECT_ADS_ON when ads are on and MISSION_SELECT otherwise, which matches the
    /// placement SetPlacementMissionSelect just prepared.
    /// </summary>
    public void ShowPlacementMissionSelect() {

        SetPlacementMissionSelect();

        if (Singleton<mAdsManager>.Instance.isAdsOn()) {
            if (MissionSelectPlacementAdsOn.IsContentReady()) MissionSelectPlacementAdsOn.ShowContent();
        } else if (!Singleton<mAdsManager>.Instance.isAdsOn()) {
            if (MissionSelectPlacement.IsContentReady()) MissionSelectPlacement.ShowContent();
        }


    }

    public void TrackPurchase(string product, string currency, double price) {
        Tapjoy.TrackPurchase(product, currency, price, null);
    }

    /// <summary>
    /// The amount Tapjoy reports is added straight to the coin balance and shown, with no callback
    /// for the dialog.
    /// </summary>
    void HandleEarnedCurrency(string currencyName, int amount) {
        CurrencyManager.AddMoney(amount);
        mCoinsEarnedDialogController.show(amount, null);
    }

    void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId) {
        Debug.Log("C#: HandleOnPurchaseRequest");
        request.Completed();
    }

    void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity) {
        Debug.Log("C#: HandleOnRewardRequest");
        request.Completed();
    }

    /// <summary>
    /// Handlers are attached here and detached in OnDisable, so a disabled manager gets no Tapjoy
    /// events and re-enabling does not add them twice.
    /// </summary>
    private void OnEnable() {
        // Add event handling
        TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;
        TapjoyUnity.Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;

        TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
        TJPlacement.OnRewardRequest += HandleOnRewardRequest;
    }

    private void OnDisable() {
        // Remove event handling
        TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        TapjoyUnity.TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TapjoyUnity.Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;

        TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
        TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
    }

    // when user get connect success start preload ads
    private void HandleConnectSuccess() {

        // App-launch content is requested here and shown later by HandlePlacementContentReady; the
        // other placements are only preloaded.
        ShowPlacementAppLaunch();

        SetPlacementShopLaunch();

        SetPlacementMissionSelect();

        SetPlacementVideoAd();

        SetPlacementOfferwall();

        SetPlacementMLobby();

        isConnected = true;
    }

    void SetPlacementOfferwall() {
        if (OfferwallPlacement == null)
            OfferwallPlacement = TJPlacement.CreatePlacement("OFFERWALL");
        if (!OfferwallPlacement.IsContentReady())
            OfferwallPlacement.RequestContent();
    }

    void SetPlacementShopLaunch() {

        if (ShopLaunchPlacement == null)
            ShopLaunchPlacement = TJPlacement.CreatePlacement("SHOP_LAUNCH");
        if (!ShopLaunchPlacement.IsContentReady()) {
            ShopLaunchPlacement.RequestContent();
        }

    }

    void SetPlacementMLobby() {

        if (MultiLobbyPlacement == null)
            MultiLobbyPlacement = TJPlacement.CreatePlacement("MULTI_LOBBY");
        if (!MultiLobbyPlacement.IsContentReady()) {
            MultiLobbyPlacement.RequestContent();
        }

    }

    /// <summary>
    /// Only the placement matching the current opt-in is created; if the opt-in changes, the other
    /// one is created on the next call.
    /// </summary>
    void SetPlacementMissionSelect() {

        if (Singleton<mAdsManager>.Instance.isAdsOn()) {
            if (MissionSelectPlacementAdsOn == null)
                MissionSelectPlacementAdsOn = TJPlacement.CreatePlacement("MISSION_SELECT_ADS_ON");
            if (!MissionSelectPlacementAdsOn.IsContentReady())
                MissionSelectPlacementAdsOn.RequestContent();
        } else {
            if (MissionSelectPlacement == null)
                MissionSelectPlacement = TJPlacement.CreatePlacement("MISSION_SELECT");
            if (!MissionSelectPlacement.IsContentReady())
                MissionSelectPlacement.RequestContent();
        }

    }

    void SetPlacementVideoAd() {

        if (VideoAdPlacement == null)
            VideoAdPlacement = TJPlacement.CreatePlacement("VideoAdClicked");
        if (!VideoAdPlacement.IsContentReady()) {
            VideoAdPlacement.RequestContent();
        }
    }

    // once app launch content is ready show it on the first scene
    private void HandlePlacementContentReady(TJPlacement placement) {

        if (placement == AppLaunchPlacement) {
            if (MainSceneManager.getCurrentBuildIndex() == 0) {
                placement.ShowContent();
            }
        }

    }

}
