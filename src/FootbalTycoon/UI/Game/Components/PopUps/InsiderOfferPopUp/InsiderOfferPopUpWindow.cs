using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.InsiderOfferPopUp
{
    /// <summary>
    /// An insider tip: investing a share of the money gains that share, or, when caught, costs it
    /// as a fine, at even odds. Closing it ends the insider offer.
    /// </summary>
    public sealed class InsiderOfferPopUpWindow : PopUpWindowControllerWithModel<UserProfile>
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
        private ExtendedButton _closeButton;

        protected override void OnStart()
        {
            base.OnStart();
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
            _cancelButton.PointerClick.AddListener(OnCancelButtonClicked);
            _closeButton.PointerClick.AddListener(OnCancelButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
            _cancelButton.PointerClick.RemoveListener(OnCancelButtonClicked);
            _closeButton.PointerClick.RemoveListener(OnCancelButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Offer);

            // The same share is invested and fined, e.g. 0.1 shows as 10%.
            var percent = Mathf.RoundToInt(AppConfig.Offers.InsiderOfferIncome * 100);
            _topText.text = string.Format(AppConfig.Texts.OfferWindow.InsiderOfferTopText, percent);
            _botText.text = string.Format(AppConfig.Texts.OfferWindow.InsiderOfferBotText, percent);
            _okButtonText.text = AppConfig.Texts.OfferWindow.InsiderOfferOkBtnText;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.InsiderOfferNoBtnText;
            _closeButton.gameObject.SetActive(false);
        }

        protected override void OnPopUpWindowModelChanged(UserProfile model)
        {
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.IsInsiderOffer = false;
        }

        private void OnOkButtonClicked()
        {
            // The share is taken of the money at the moment of the click; a debt counts as none.
            var amount = (long) (Math.Max(0, PopUpWindowModel.Money) * AppConfig.Offers.InsiderOfferIncome);

            if (MathUtil.random(0f, 1f) < AppConfig.Offers.InsiderOfferWinChance)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferSuccess);
                UserService.AddMoney(amount);
                Close();
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferFail);
                UserService.ConsumeMoney(amount);
                _topText.text = AppConfig.Texts.OfferWindow.InsiderOfferFineText;
                _botText.gameObject.SetActive(false);
                _okButton.gameObject.SetActive(false);
                _cancelButton.gameObject.SetActive(false);
                _closeButton.gameObject.SetActive(true);
            }
        }

        private void OnCancelButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
