using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.TrainingSessionOfferPopUp
{
    /// <summary>
    /// Offers an open training session: inviting the fans costs the price and grows the fan base.
    /// Closing ends the offer and the match chain goes on.
    /// </summary>
    public sealed class TrainingSessionOfferPopUpWindow : PopUpWindowControllerWithModel<TrainingSessionPopUpModel>
    {
        [SerializeField]
        private TextMeshProUGUI _titleText;
        [SerializeField]
        private TextMeshProUGUI _descriptionText;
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

            _titleText.text = AppConfig.Texts.OfferWindow.TrainingOfferTitleText;
            _descriptionText.text = string.Format(AppConfig.Texts.OfferWindow.TrainingOfferDescriptionText,
                PopUpWindowModel.Fans.Amount, PopUpWindowModel.NewFans,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeperator(PopUpWindowModel.Price)));
            _okButtonText.text = AppConfig.Texts.OfferWindow.TrainingOfferAcceptBtnTxt;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.TrainingOfferCancelBtnTxt;
            _closeButton.gameObject.SetActive(false);
        }

        protected override void OnPopUpWindowModelChanged(TrainingSessionPopUpModel model)
        {
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.User.IsTrainingOffer = false;
        }

        protected override void CloseAndDisable()
        {
            base.CloseAndDisable();
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(UpdatedAppModel.Instance.User.CurrentGameTime);
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferSuccess);
            UserService.ConsumeMoney(PopUpWindowModel.Price);
            PopUpWindowModel.Fans.Amount = PopUpWindowModel.NewFans;
            PopUpWindowModel.Fans.SetChanged();

            _descriptionText.text = AppConfig.Texts.OfferWindow.TrainingOfferAcceptText;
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
