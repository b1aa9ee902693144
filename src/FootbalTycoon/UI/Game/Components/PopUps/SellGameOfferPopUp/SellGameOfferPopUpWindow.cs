using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.SellGameOfferPopUp
{
    /// <summary>
    /// Offers money for losing the next match. Selling loses the match at once and, at even odds,
    /// pays the money or fines the club. Closing ends the offer: after a sale the round's results
    /// follow, otherwise the match chain goes on.
    /// </summary>
    public sealed class SellGameOfferPopUpWindow : PopUpWindowControllerWithModel<SellGameOfferPopUpModel>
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

        private bool _isSold;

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

            _isSold = false;
            _topText.text = string.Format(AppConfig.Texts.OfferWindow.SellGameOfferTopText,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeperator(PopUpWindowModel.Income)));
            _botText.text = string.Format(AppConfig.Texts.OfferWindow.SellGameOfferBotText,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeperator(PopUpWindowModel.Fine)));
            _okButtonText.text = AppConfig.Texts.OfferWindow.SellGameOfferOkBtnText;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.SellGameOfferNoBtnText;
            _closeButton.gameObject.SetActive(false);
        }

        protected override void OnPopUpWindowModelChanged(SellGameOfferPopUpModel model)
        {
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.User.IsSellGameOffer = false;
        }

        protected override void CloseAndDisable()
        {
            base.CloseAndDisable();

            if (_isSold)
            {
                MonoSingleton<MainSingletonController>.Instance.ShowMatchResultsWindows();
            }
            else
            {
                MonoSingleton<MainSingletonController>.Instance.UpdateTime(UpdatedAppModel.Instance.User.CurrentGameTime);
            }
        }

        private void OnOkButtonClicked()
        {
            _isSold = true;
            MonoSingleton<MainSingletonController>.Instance.SellNextMatch(PopUpWindowModel.Match);

            if (MathUtil.random(0f, 1f) < AppConfig.Offers.SellGameOfferWinChance)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferSuccess);
                UserService.AddMoney(PopUpWindowModel.Income);
                _topText.text = AppConfig.Texts.OfferWindow.SellGameOfferSuccessText;
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferFail);
                UserService.ConsumeMoney(PopUpWindowModel.Fine);
                _topText.text = AppConfig.Texts.OfferWindow.SellGameOfferFineText;
            }

            _botText.gameObject.SetActive(false);
            _okButton.gameObject.SetActive(false);
            _cancelButton.gameObject.SetActive(false);
            _closeButton.gameObject.SetActive(true);
        }

        private void OnCancelButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
