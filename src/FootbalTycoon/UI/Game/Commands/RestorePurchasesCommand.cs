using SyroLio.Core;
using SyroLio.Data;
using SyroLio.InApp;

namespace FootbalTycoon.UI.Game.Commands
{
    /// <summary>
    /// Gives back the ad removal when the store holds a receipt for it. Fails with NoConnection while the store
    /// is not initialized and with NoPurchasesFound when it holds no receipt.
    /// </summary>
    public sealed class RestorePurchasesCommand : StateCommand
    {
        public RestorePurchasesResult Result { get; private set; }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            InAppController inApp = MonoSingleton<InAppController>.Instance;
            if (!inApp.IsInitialized())
            {
                Result = RestorePurchasesResult.NoConnection;
                FinishCommand(false);
                return;
            }

            if (!inApp.IsPurchased(InAppProductType.RemoveAds))
            {
                Result = RestorePurchasesResult.NoPurchasesFound;
                FinishCommand(false);
                return;
            }

            UpdatedAppModel.Instance.Settings.RemoveAdsPurchased = true;
            UpdatedAppModel.Instance.Settings.Save(StorageType.Documents);
            Result = RestorePurchasesResult.Success;
            FinishCommand(true);
        }
    }
}
