/*
 * Shows a TransferRequestWindowModel, which is either a club's offer for one of the user's players
 * or a chance to buy another club's player. IsTransferOffer chooses the caption, the body format
 * and whether Sell or Buy shows. Sell, a funded Buy and Reject all end in Processed, which reports
 * the model to the user profile and closes the window. A Buy without enough money opens the shop
 * as an overlay instead and leaves this window open. The team button opens the team window over
 * it.
 */
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.ShopWindow;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferRequestWindow
{
    /// <summary>
    /// One pending transfer offer: a club's bid for one of the team's players (Sell), or a scouted
    /// player of another club (Give Offer). Selling, buying or rejecting settles the offer; the
    /// team window can be looked at first.
    /// </summary>
    public sealed class TransferRequestWindowController : PopUpWindowControllerWithModel<TransferRequestWindowModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private TextMeshProUGUI _priceCaption;
        [SerializeField]
        private TextMeshProUGUI _price;
        [SerializeField]
        private ExtendedButton _sellButton;
        [SerializeField]
        private TextMeshProUGUI _sellButtonText;
        [SerializeField]
        private ExtendedButton _buyButton;
        [SerializeField]
        private TextMeshProUGUI _buyButtonText;
        [SerializeField]
        private ExtendedButton _teamButton;
        [SerializeField]
        private TextMeshProUGUI _teamButtonText;
        [SerializeField]
        private ExtendedButton _rejectButton;
        [SerializeField]
        private TextMeshProUGUI _rejectButtonText;
        /// <summary>
        /// The shop window opened by an unfunded Buy. It is kept so its Closed handler can be
        /// removed if this window is released first, and it is null when no shop opened from here
        /// is open.
        /// </summary>
        private PopUpWindowContainer _shopWindow;

        protected override void OnStart()
        {
            base.OnStart();
            _sellButton.PointerClick.AddListener(OnSellButtonClicked);
            _buyButton.PointerClick.AddListener(OnBuyButtonClicked);
            _teamButton.PointerClick.AddListener(OnTeamButtonClicked);
            _rejectButton.PointerClick.AddListener(OnRejectButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _sellButton.PointerClick.RemoveListener(OnSellButtonClicked);
            _buyButton.PointerClick.RemoveListener(OnBuyButtonClicked);
            _teamButton.PointerClick.RemoveListener(OnTeamButtonClicked);
            _rejectButton.PointerClick.RemoveListener(OnRejectButtonClicked);

            if (_shopWindow != null)
            {
                // Set only while a shop opened from here is still open; OnShopWindowClosed clears
                // it.
                _shopWindow.Closed -= OnShopWindowClosed;
            }
        }

        /// <summary>
        /// Runs whenever the model changes, and sets every text here, button labels included.
        /// </summary>
        protected override void OnPopUpWindowModelChanged(TransferRequestWindowModel model)
        {
            // The same formatted price feeds both the body text and the price field.
            var price = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.Price));
            _caption.text = model.IsTransferOffer
                ? AppConfig.Texts.TransferRequestWindow.TransferRequestCaption
                : AppConfig.Texts.TransferRequestWindow.ScoutingOpportunityCaption;
            // The format receives the player's full name, the price and model.Percent as arguments
            // 0, 1 and 2.
            _text.text = string.Format(model.IsTransferOffer
                    ? AppConfig.Texts.TransferRequestWindow.TransferTextFormat
                    : AppConfig.Texts.TransferRequestWindow.ScoutingOpportunityTextFormat,
                model.Player.FullName, price, model.Percent);
            _priceCaption.text = AppConfig.Texts.TransferRequestWindow.CounterOfferCaption;
            _price.text = price;

            // Only one of Sell and Buy is active at a time.
            _sellButton.gameObject.SetActive(model.IsTransferOffer);
            _buyButton.gameObject.SetActive(!model.IsTransferOffer);
            _sellButtonText.text = AppConfig.Texts.TransferRequestWindow.SellButton;
            _buyButtonText.text = AppConfig.Texts.TransferRequestWindow.BuyButton;
            _teamButtonText.text = AppConfig.Texts.TransferRequestWindow.TeamButton;
            _rejectButtonText.text = AppConfig.Texts.TransferRequestWindow.RejectButton;
        }

        /// <summary>
        /// Empty so the back key cannot leave an offer unanswered.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
        }

        private void OnSellButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
            // The player is sold at the model's Price with no further condition, and then the
            // offer is settled.
            MonoSingleton<MainSingletonController>.Instance.SellPlayer(PopUpWindowModel.Player, PopUpWindowModel.Price);
            Processed();
        }

        private void OnBuyButtonClicked()
        {
            // Money is checked at the moment of the click; without enough the shop opens and the
            // offer stays.
            if (UserService.IsEnoughMoneyForPurchase(PopUpWindowModel.Price))
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
                MonoSingleton<MainSingletonController>.Instance.PurchasePlayer(PopUpWindowModel.Player, PopUpWindowModel.Price);
                Processed();
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
                // The shop opens as an overlay while this window stays, so Buy can be tried again
                // after the shop closes.
                _shopWindow = MonoSingleton<PopUpController>.Instance.CreateOverlayWindow<ShopWindowController>();
                _shopWindow.Closed += OnShopWindowClosed;
            }
        }

        private void OnTeamButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            // The team window opens over this one, which stays open until the offer is answered.
            MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<TeamWindowController>(
                TeamWindowModel.CreateTeamWindowModel(PopUpWindowModel.UserProfile, PopUpWindowModel.Team, false));
        }

        private void OnRejectButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            // Rejecting changes no money or players here; it only settles the offer.
            Processed();
        }

        private void Processed()
        {
            // Reports this model to the profile before closing; every answer to the offer ends
            // here.
            PopUpWindowModel.UserProfile.TransferOfferProcessed(PopUpWindowModel);
            Close();
        }

        private void OnShopWindowClosed(PopUpWindowController window)
        {
            // Unhooked and cleared here, so OnReleaseResources has nothing left to remove.
            window.Closed -= OnShopWindowClosed;
            _shopWindow = null;
        }
    }
}
