using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.StadiumCleaningPopup
{
    /// <summary>
    /// Furious fans want a cleaner stadium: hiring cleaners costs the price, grows the fans and
    /// raises the winning chance of the next match. Closing it ends the cleaning offer.
    /// </summary>
    public sealed class StadiumCleaningPopUpWindow : OfferPopUpWindowController<StadiumCleaningPopUpModel>
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
        }

        protected override void OnPopUpWindowModelChanged(StadiumCleaningPopUpModel model)
        {
            _caption.text = AppConfig.Texts.OfferWindow.CleaningStadiumTitle;
            _text.text = string.Format(AppConfig.Texts.OfferWindow.CleaningStadiumDescription,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.Price)),
                UIService.FormatNumberWithThousandSeparator(model.Fans.Amount),
                UIService.FormatNumberWithThousandSeparator(model.NewFans));
            _okButtonText.text = AppConfig.Texts.OfferWindow.CleaningStadiumOkBtnTxt;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.CleaningStadiumCancelBtnTxt;
            _closeButtonText.text = AppConfig.Texts.OfferWindow.CleaningStadiumScndConfirmText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.UserProfile.isCleaningStadium = false;
        }

        protected override void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.StadiumCleaningSlide);
            UserService.ConsumeMoney(PopUpWindowModel.Price);
            PopUpWindowModel.Fans.Amount = PopUpWindowModel.NewFans;
            PopUpWindowModel.Fans.SetChanged();
            // The winning chance is a percent on the team's practice coefficient, which the next
            // match uses and which then decays again.
            UpdatedAppModel.Instance.Team.FitnessCoef += AppConfig.Offers.CleaningStadiumWinningChancePercent / 100f;
            UpdatedAppModel.Instance.Team.SetChanged();

            ShowAnswer(AppConfig.Texts.OfferWindow.CleaningStadiumScndDescription);
        }
    }
}
