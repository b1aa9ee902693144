/*
 * Runs the in-app purchase shop popup. When the popup opens it hands the store controller every
 * configured product grouped as consumable or non-consumable, then gives each shop button a
 * product for the player's current division. A click plays sounds, blocks the UI, detaches all
 * buttons and starts a purchase. An asynchronous responder then ends in either the success or the
 * fault handler. Both handlers unblock the UI and reattach the buttons; success also credits
 * money, logs the purchase and uploads progress.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Components.UnityInApp;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game;
using LinqTools;
using SyroLio.Core;
using SyroLio.InApp;
using SyroLio.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.ShopWindow
{
    public sealed class ShopWindowController : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _caption;

        [SerializeField]
        private ShopButtonController[] _buttons;

        [SerializeField]
        private ExtendedButton _backButton;

        [SerializeField]
        private TextMeshProUGUI _backButtonText;

        [SerializeField]
        private NoConnectionWindow _noConnectionWindow;

        /// <summary>
        /// The command for the purchase in flight, replaced on every shop click; its token delivers
        /// the success or fault callback.
        /// </summary>
        private InAppPurchaseCommand _purchaseCommand;

        #region MonoBehaviour

        protected override void OnStart()
        {
            base.OnStart();

            foreach (var button in _buttons)
            {
                // Removing before adding keeps each button at one subscription if OnStart runs
                // again, since removing an absent handler does nothing.
                button.ButtonClicked -= OnShopButtonClicked;
                button.ButtonClicked += OnShopButtonClicked;
            }
            _caption.text = AppConfig.Texts.Shop.Caption;

            _backButton.PointerClick.AddListener(OnBackButtonClicked);
            _backButtonText.text = AppConfig.Texts.Shop.ButtonCaption;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            foreach (var button in _buttons)
            {
                button.ButtonClicked -= OnShopButtonClicked;
            }
            _backButton.PointerClick.RemoveListener(OnBackButtonClicked);
        }

        #endregion

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            // Each configured product lands in the list for its own kind, and products of any
            // other kind are left out of the store setup.
            var products = new Dictionary<InAppProductKind, List<InAppProductType>>
            {
                { InAppProductKind.Consumable, AppConfig.InApp.InAppInfoMap.Where(iap => iap.Value.ProductKind == InAppProductKind.Consumable).Select(iap => iap.Key).ToList() },
                { InAppProductKind.NonConsumable, AppConfig.InApp.InAppInfoMap.Where(iap => iap.Value.ProductKind == InAppProductKind.NonConsumable).Select(iap => iap.Key).ToList() }
            };
            MonoSingleton<InAppController>.Instance.InitializeController(products);

            // Buttons take products by index, so the division's array must have at least as many
            // entries as there are buttons; with three buttons, entries 0 to 2 are used and any
            // extra entries are ignored.
            InAppProductType[] inAppData = AppConfig.InApp.InAppProductsByDivision[MonoSingleton<AppController>.Instance.Model.Championships.CurrentDivision];
            for (int i = 0; i < _buttons.Length; i++)
            {
                _buttons[i].SetProductType(inAppData[i]);
            }

            MonoSingleton<AppController>.Instance.Model.InAppData.Save();
        }

        #region Events

        private void OnBackButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            // The on-screen back button goes through the same handler as the hardware back key, so
            // both close the shop the same way.
            OnAndroidBackButtonDown();
        }

        private void OnShopButtonClicked(InAppProductType productType)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.IAPClick);

            // The blocker and the activity indicator stay up until one of the purchase callbacks
            // hides them.
            UIManager.ShowBlocker();
            Handheld.StartActivityIndicator();

            // Detaching every button stops a second purchase from starting while this one is
            // pending; both callbacks reattach them.
            foreach (var button in _buttons)
            {
                button.ButtonClicked -= OnShopButtonClicked;
            }

            _purchaseCommand = MonoSingleton<InAppController>.Instance.MakePurchase(productType);
            _purchaseCommand.AsyncToken.AddResponder(new Responder<StateCommand>(OnPurchaseSuccess, OnPurchaseFault));
        }

        private void OnPurchaseSuccess(StateCommand obj)
        {
            UIManager.HideBlocker();
            Handheld.StopActivityIndicator();

            foreach (var button in _buttons)
            {
                button.ButtonClicked -= OnShopButtonClicked;
                button.ButtonClicked += OnShopButtonClicked;
            }

            // The product comes from the purchase result, not from the button that was clicked.
            InAppProductType productType = (obj as UnityInAppPurchaseCommand).Result.ProductType;
            var inApp = AppConfig.InApp.InAppInfoMap[productType];
            string price = AppConfig.InApp.InAppInfoMap[productType].DefaultPrice;

            // Credits the amount configured for that product, then uploads progress so the new
            // balance is sent.
            UserService.AddMoney(inApp.Amount);
            MonoSingleton<FlurryController>.Instance.LogPurchaseMoney(inApp.Id);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);

            MonoSingleton<Network.NetworkController>.Instance.TryUploadProgress();
        }

        private void OnPurchaseFault(StateCommand obj)
        {
            UIManager.HideBlocker();
            Handheld.StopActivityIndicator();

            foreach (var button in _buttons)
            {
                button.ButtonClicked -= OnShopButtonClicked;
                button.ButtonClicked += OnShopButtonClicked;
            }
            string reason = (obj as UnityInAppPurchaseCommand).Result.FailReason;
            // Only these three reasons open the no-connection window; any other failure just
            // restores the shop silently.
            switch (reason)
            {
                case "ProductUnavailable":
                case "Unknown":
                case "PurchaseFailureReason.PurchasingUnavailable":
                    _noConnectionWindow.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
