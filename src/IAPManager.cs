/*
 * The store front of the game's real-money products: it registers them with Unity IAP when created,
 * gives each product's price text, and starts purchases. A completed purchase grants the product:
 * coin packs add their coins, the soundtrack unlocks its music, the sandbox unlocks the sandbox,
 * the missions unlock unlocks every mission, and each is reported to analytics and Tapjoy.
 * A failed purchase grants nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : Singleton<IAPManager>, IStoreListener {

    public const string MISSIONS_UNLOCK = "missionsunlock";
    public const string SANDBOX = "sandbox";
    public const string SOUNDTRACK_METAL = "soundtrackmetal";

    /// <summary>
    /// Coin packs by product id, with the coins each one gives.
    /// </summary>
    private static readonly Dictionary<string, int> coinPacks = new Dictionary<string, int> {
        { "coinpack1000", 1000 },
        { "coinpack3000", 3000 },
        { "coinpack10000", 10000 }
    };

    private IStoreController controller;

    private void Awake() {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(MISSIONS_UNLOCK, ProductType.NonConsumable);
        builder.AddProduct(SANDBOX, ProductType.NonConsumable);
        builder.AddProduct(SOUNDTRACK_METAL, ProductType.NonConsumable);
        foreach (string id in coinPacks.Keys) {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// The store's localized price, or an empty text while the store is not ready or does not list the product.
    /// </summary>
    public string getItemPrice(string productId) {
        if (controller == null) {
            return string.Empty;
        }
        Product product = controller.products.WithID(productId);
        if (product == null) {
            return string.Empty;
        }
        return product.metadata.localizedPriceString;
    }

    public void startPurchase(string productId) {
        if (controller == null) {
            Debug.Log("IAP: store not ready, cannot buy " + productId);
            return;
        }
        controller.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("IAP: store initialisation failed " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        Product product = e.purchasedProduct;
        string id = product.definition.id;
        int price = (int)(product.metadata.localizedPrice * 100);
        string currency = product.metadata.isoCurrencyCode;

        if (coinPacks.ContainsKey(id)) {
            int amount = coinPacks[id];
            CurrencyManager.AddMoney(amount);
            Singleton<GlobalCallbacksManager>.Instance.coinsPurchased(price, currency, amount);
        } else if (id == SOUNDTRACK_METAL) {
            MusicCardController.setMusicUnlocked(SOUNDTRACK_TYPE.METAL);
            Singleton<GlobalCallbacksManager>.Instance.soundtrackPurchased(price, currency, SOUNDTRACK_TYPE.METAL.ToString());
        } else if (id == SANDBOX) {
            mSandboxDetailController.unlockSandbox();
        } else if (id == MISSIONS_UNLOCK) {
            LevelsProgressManager.unlockAll();
            Debug.Log("IAP: all missions unlocked");
        }

        Singleton<mTapjoyManager>.Instance.TrackPurchase(id, currency, (double)product.metadata.localizedPrice);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
        Debug.Log("IAP: purchase of " + (product == null ? "unknown product" : product.definition.id) + " failed: " + reason);
    }
}
