using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.StadiumCleaningPopup
{
    /// <summary>
    /// Furious fans want a cleaner stadium: hiring cleaners costs the price, grows the fans and
    /// raises the winning chance of the next match. Closing it ends the cleaning offer.
    /// </summary>
    public sealed class StadiumCleaningPopUpWindow : PopUpWindowControllerWithModel<StadiumCleaningPopUpModel>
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

        protected override void OnPopUpWindowModelChanged(StadiumCleaningPopUpModel model)
        {
            _caption.text = AppConfig.Texts.OfferWindow.CleaningStadiumTitle;
            _text.text = string.Format(AppConfig.Texts.OfferWindow.CleaningStadiumDescription,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeperator(model.Price)),
                UIService.FormatNumberWithThousandSeperator(model.Fans.Amount),
                UIService.FormatNumberWithThousandSeperator(model.NewFans));
            _okButtonText.text = AppConfig.Texts.OfferWindow.CleaningStadiumOkBtnTxt;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.CleaningStadiumCancelBtnTxt;
            _confirmButtonText.text = AppConfig.Texts.OfferWindow.CleaningStadiumScndConfirmText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.UserProfile.isCleaningStadium = false;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.StadiumCleaningSlide);
            UserService.ConsumeMoney(PopUpWindowModel.Price);
            PopUpWindowModel.Fans.Amount = PopUpWindowModel.NewFans;
            PopUpWindowModel.Fans.SetChanged();
            // The winning chance is a percent on the team's practice coefficient, which the next
            // match uses and which then decays again.
            UpdatedAppModel.Instance.Team.FitnessCoef += AppConfig.Offers.CleaningStadiumWinningChancePercent / 100f;
            UpdatedAppModel.Instance.Team.SetChanged();

            _text.text = AppConfig.Texts.OfferWindow.CleaningStadiumScndDescription;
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
