using System;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.BribeOfferPopUp
{
    /// <summary>
    /// A bribe offer: taking it adds the money and loses the fans, then thanks the owner;
    /// declining changes nothing. Closing it ends the bribe offer.
    /// </summary>
    public sealed class BribeOfferPopUpWindow : PopUpWindowControllerWithModel<BribeOfferPopUpModel>
    {
        [SerializeField]
        private TextMeshProUGUI _topText;
        [SerializeField]
        private TextMeshProUGUI _botText;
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
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BribeOffer);
            _confirmButton.gameObject.SetActive(false);
        }

        protected override void OnPopUpWindowModelChanged(BribeOfferPopUpModel model)
        {
            _topText.text = AppConfig.Texts.OfferWindow.BribeOfferTopText;
            _botText.text = string.Format(AppConfig.Texts.OfferWindow.BribeOfferBotText,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeperator(model.Amount)),
                UIService.FormatNumberWithThousandSeperator(model.FansLost));
            _okButtonText.text = AppConfig.Texts.OfferWindow.BribeOfferOkBtnText;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.BribeOfferCancelBtnText;
            _confirmButtonText.text = AppConfig.Texts.OfferWindow.BribeOfferScndConfirmText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.UserProfile.IsBribeOffer = false;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
            UserService.AddMoney(PopUpWindowModel.Amount);
            PopUpWindowModel.Fans.Amount = Math.Max(0, PopUpWindowModel.Fans.Amount - PopUpWindowModel.FansLost);
            PopUpWindowModel.Fans.SetChanged();

            _topText.gameObject.SetActive(false);
            _botText.text = AppConfig.Texts.OfferWindow.BribeOfferSecondBotText;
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
