// Stand-in for Unity IAP (UnityEngine.Purchasing). No store is reachable from this machine: initialization
// reports PurchasingUnavailable, so nothing can be bought or restored and every purchase stays unpaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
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
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public sealed class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public sealed class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public sealed class Product
    {
        public ProductDefinition definition { get; internal set; }

        public ProductMetadata metadata { get; internal set; }

        public bool hasReceipt { get; internal set; }
    }

    public sealed class ProductCollection
    {
        private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();

        public Product WithID(string id)
        {
            Product product;
            return _products.TryGetValue(id, out product) ? product : null;
        }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IPurchasingModule
    {
    }

    public sealed class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly Dictionary<string, ProductType> Products = new Dictionary<string, ProductType>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products[id] = type;
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("[Store] " + builder.Products.Count + " products, purchasing unavailable");
            // The listener hears of the failure before Initialize returns, whereas with Unity IAP
            // the outcome arrives later, once the store has answered.
            listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        }
    }
}
