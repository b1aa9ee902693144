using SyroLio.Core;
using SyroLio.InApp;

namespace FootbalTycoon.Components.UnityInApp
{
    /// <summary>
    /// Purchase of one product through Unity IAP. Result tells which product it was and, on a fault, the
    /// store's reason ("ProductUnavailable", "UserCancelled", ...).
    /// </summary>
    public sealed class UnityInAppPurchaseCommand : InAppPurchaseCommand
    {
        public sealed class PurchaseResult
        {
            public InAppProductType ProductType;
            public string FailReason;
        }

        public PurchaseResult Result { get; private set; }

        /// <summary>
        /// args[0] is the InAppProductType to buy.
        /// </summary>
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            Result = new PurchaseResult { ProductType = (InAppProductType) args[0] };
            MonoSingleton<InAppController>.Instance.InitiatePurchase(this, Result.ProductType);
        }

        internal override void OnPurchased()
        {
            FinishCommand(true);
        }

        internal override void OnPurchaseFailed(string failReason)
        {
            Result.FailReason = failReason;
            FinishCommand(false);
        }
    }
}
