// Stands in for Unity IAP (UnityEngine.Purchasing): a store that lists every product and always answers unpaid, so each purchase fails.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    /// <summary>
    /// Unity's StandardPurchasingModule.Instance() sets up the platform's store, while this one
    /// carries nothing, and ConfigurationBuilder.Instance ignores it.
    /// </summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }

        public ProductMetadata(string localizedPriceString, decimal localizedPrice, string isoCurrencyCode)
        {
            this.localizedPriceString = localizedPriceString;
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
        }
    }

    /// <summary>
    /// Unity's Product also reports availability, transaction id and receipt; here it carries only
    /// its definition and metadata.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        private readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        internal void add(Product product)
        {
            byId[product.definition.id] = product;
        }

        public Product WithID(string id)
        {
            Product product;
            return id != null && byId.TryGetValue(id, out product) ? product : null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>
    /// The billing answer of the stand-in store. Always false in the game: nothing in the game,
    /// its start or its settings sets it. Only test code sets it, to reach what a paid purchase grants.
    /// </summary>
    public static class StandInBilling
    {
        public static bool Paid;
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The stand-in store lists every product asked for, priced as Unity's own fake store prices
        /// them ("$0.01"); its listing is at hand, so initialisation completes within the call.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                store.listing.add(new Product(definition, new ProductMetadata("$0.01", 0.01m, "USD")));
            }
            // OnInitializeFailed is never called here, while Unity's initialisation, which waits
            // on the store, can fail.
            listener.OnInitialized(store, store);
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;
        internal readonly ProductCollection listing = new ProductCollection();

        internal StandInStore(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products
        {
            get { return listing; }
        }

        /// <summary>The store answers unpaid (payment declined) unless a test set StandInBilling.Paid.</summary>
        public void InitiatePurchase(string productId)
        {
            Product product = listing.WithID(productId);
            if (product == null)
            {
                StandInPlayer.Post(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
            }
            else if (StandInBilling.Paid)
            {
                // The PurchaseProcessingResult that ProcessPurchase returns is dropped, so a
                // Pending answer is never held for later confirmation as Unity's store would hold
                // it.
                StandInPlayer.Post(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
            }
            else
            {
                StandInPlayer.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    internal static class SecurityPlaceholder
    {
    }
}
