using SyroLio.Core;

namespace SyroLio.InApp
{
    /// <summary>
    /// Purchase of one product, made by InAppController.MakePurchase. It finishes true once the store has
    /// charged for the product and false when the store refuses it.
    /// </summary>
    public abstract class InAppPurchaseCommand : StateCommand
    {
        internal abstract void OnPurchased();

        internal abstract void OnPurchaseFailed(string failReason);
    }
}
