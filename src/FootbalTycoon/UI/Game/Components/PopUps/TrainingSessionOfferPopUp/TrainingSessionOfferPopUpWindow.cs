/*
 * Offers a training session open to fans, built on the shared offer pop-up base. At each pop-up
 * start, the texts are built from the model's current fans, new fan total and price. Accepting
 * charges the price, sets the fans to the new total and shows the accept text through the base's
 * ShowAnswer. Closing clears the user's training-offer flag, and CloseAndDisable then updates the
 * main controller's time to the user's current game time.
 */
using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.TrainingSessionOfferPopUp
{
    /// <summary>
    /// Offers an open training session: inviting the fans costs the price and grows the fan base.
    /// Closing ends the offer and the match chain goes on.
    /// </summary>
    public sealed class TrainingSessionOfferPopUpWindow : OfferPopUpWindowController<TrainingSessionPopUpModel>
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            _caption.text = AppConfig.Texts.OfferWindow.TrainingOfferTitleText;
            // The current fans and NewFans are passed as raw numbers, while the price gets a
            // thousand separator and the funds format.
            _text.text = string.Format(AppConfig.Texts.OfferWindow.TrainingOfferDescriptionText,
                PopUpWindowModel.Fans.Amount, PopUpWindowModel.NewFans,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(PopUpWindowModel.Price)));
            _okButtonText.text = AppConfig.Texts.OfferWindow.TrainingOfferAcceptBtnTxt;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.TrainingOfferCancelBtnTxt;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.User.IsTrainingOffer = false;
        }

        protected override void CloseAndDisable()
        {
            // The base runs first, so the time is updated only after the window has been closed
            // and disabled.
            base.CloseAndDisable();
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(UpdatedAppModel.Instance.User.CurrentGameTime);
        }

        protected override void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferSuccess);
            UserService.ConsumeMoney(PopUpWindowModel.Price);
            // NewFans is a total, not an increment, so it replaces the count.
            PopUpWindowModel.Fans.Amount = PopUpWindowModel.NewFans;
            PopUpWindowModel.Fans.SetChanged();

            ShowAnswer(AppConfig.Texts.OfferWindow.TrainingOfferAcceptText);
        }
    }
}
