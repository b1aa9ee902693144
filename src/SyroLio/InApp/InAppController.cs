using FootbalTycoon;
using FootbalTycoon.Components.UnityInApp;
using SyroLio.Core;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace SyroLio.InApp
{
    /// <summary>
    /// Wraps Unity IAP: registers the products, answers prices and ownership once the store is initialized,
    /// and hands each store answer to the purchase command waiting for that product.
    /// </summary>
    public sealed class InAppController : MonoSingleton<InAppController>, IStoreListener
    {
        #region Constants

        /// <summary>
        /// The reason given to purchases made while the store is not initialized.
        /// </summary>
        private const string kPurchasingUnavailable = "PurchaseFailureReason.PurchasingUnavailable";

        #endregion

        #region Fields

        private readonly Dictionary<string, InAppPurchaseCommand> _pendingPurchases = new Dictionary<string, InAppPurchaseCommand>();

        private IStoreController _storeController;

        private bool _isInitializing;

        #endregion

        #region Methods

        public bool IsInitialized()
        {
            return _storeController != null;
        }

        /// <summary>
        /// Registers the products with the store; does nothing while the store is initialized or initializing, so
        /// each call after a failed initialization tries again.
        /// </summary>
        public void InitializeController(Dictionary<InAppProductKind, List<InAppProductType>> products)
        {
            if (IsInitialized() || _isInitializing)
            {
                return;
            }

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var kindProducts in products)
            {
                ProductType storeType = kindProducts.Key == InAppProductKind.Consumable ? ProductType.Consumable : ProductType.NonConsumable;
                foreach (InAppProductType productType in kindProducts.Value)
                {
                    builder.AddProduct(GetProductId(productType), storeType);
                }
            }

            _isInitializing = true;
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Only valid once IsInitialized() is true.
        /// </summary>
        public string GetLocalizedPriceString(InAppProductType productType)
        {
            return _storeController.products.WithID(GetProductId(productType)).metadata.localizedPriceString;
        }

        /// <summary>
        /// Only valid once IsInitialized() is true.
        /// </summary>
        public bool IsPurchased(InAppProductType productType)
        {
            return _storeController.products.WithID(GetProductId(productType)).hasReceipt;
        }

        /// <summary>
        /// The command starts on the next frame, so responders attached on return get its result.
        /// </summary>
        public InAppPurchaseCommand MakePurchase(InAppProductType productType)
        {
            return MonoCommand.Execute<UnityInAppPurchaseCommand>(productType);
        }

        /// <summary>
        /// Asks the store to buy the product; fails the command at once while the store is not initialized.
        /// </summary>
        internal void InitiatePurchase(InAppPurchaseCommand command, InAppProductType productType)
        {
            if (!IsInitialized())
            {
                command.OnPurchaseFailed(kPurchasingUnavailable);
                return;
            }

            string productId = GetProductId(productType);
            _pendingPurchases[productId] = command;
            _storeController.InitiatePurchase(productId);
        }

        private static string GetProductId(InAppProductType productType)
        {
            return AppConfig.InApp.InAppInfoMap[productType].Id;
        }

        private InAppPurchaseCommand TakePendingPurchase(Product product)
        {
            InAppPurchaseCommand command;
            if (_pendingPurchases.TryGetValue(product.definition.id, out command))
            {
                _pendingPurchases.Remove(product.definition.id);
            }

            return command;
        }

        #endregion

        #region IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _isInitializing = false;
            _storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            _isInitializing = false;
            MonoLog.LogWarning(MonoLogChannel.Store, "Store initialization failed: " + error);
        }

        /// <summary>
        /// A purchase nobody waits for (one restored by the store) is only completed.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            InAppPurchaseCommand command = TakePendingPurchase(e.purchasedProduct);
            if (command != null)
            {
                command.OnPurchased();
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            InAppPurchaseCommand command = TakePendingPurchase(product);
            if (command != null)
            {
                command.OnPurchaseFailed(failureReason.ToString());
            }
        }

        #endregion
    }
}
