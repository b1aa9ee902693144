using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.UpgradedInternetPopUp
{
    /// <summary>
    /// The fans ask for a new website: building it costs the price and grows the fans. Closing it
    /// ends the website offer.
    /// </summary>
    public sealed class UpgradedInternetPopUpWindow : PopUpWindowControllerWithModel<UpgradedInternetPopUpModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _okButton;
        [SerializeField]
        private TextMeshProUGUI _okButtonText;
        [SerializeField]
        private ExtendedButton _cancelButton;
        [SerializeField]
        private TextMeshProUGUI _cancelButtonText;
        [SerializeField]
        private ExtendedButton _confirmButton;
        [SerializeField]
        private TextMeshProUGUI _confirmButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
            _cancelButton.PointerClick.AddListener(OnCloseButtonClicked);
            _confirmButton.PointerClick.AddListener(OnCloseButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
            _cancelButton.PointerClick.RemoveListener(OnCloseButtonClicked);
            _confirmButton.PointerClick.RemoveListener(OnCloseButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Offer);
            _confirmButton.gameObject.SetActive(false);
        }

        protected override void OnPopUpWindowModelChanged(UpgradedInternetPopUpModel model)
        {
            _caption.text = AppConfig.Texts.OfferWindow.UpgradedInternetTitle;
            // The text has its own $ before the price.
            _text.text = string.Format(AppConfig.Texts.OfferWindow.UpgradedInternetDescription,
                UIService.FormatNumberWithThousandSeperator(model.Price),
                UIService.FormatNumberWithThousandSeperator(model.Fans.Amount),
                UIService.FormatNumberWithThousandSeperator(model.NewFans));
            _okButtonText.text = AppConfig.Texts.OfferWindow.UpgradedInternetOkBtnTxt;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.UpgradedInternetCancelBtnTxt;
            _confirmButtonText.text = AppConfig.Texts.OfferWindow.UpgradedInternetScndOkBtnTxt;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.UserProfile.isInternetUpdated = false;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
            UserService.ConsumeMoney(PopUpWindowModel.Price);
            PopUpWindowModel.Fans.Amount = PopUpWindowModel.NewFans;
            PopUpWindowModel.Fans.SetChanged();

            _text.text = AppConfig.Texts.OfferWindow.UpgradedInternetScndDescription;
            _okButton.gameObject.SetActive(false);
            _cancelButton.gameObject.SetActive(false);
            _confirmButton.gameObject.SetActive(true);
        }

        private void OnCloseButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
