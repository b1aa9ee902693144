/*
 * Offers building a new fan website, built on the shared offer pop-up base. When the model is set,
 * the texts are filled: the price, current fans and new fan total, each with thousand separators,
 * plus the three button captions. Accepting charges the price, sets the fans to the new total and
 * shows the follow-up text. Closing clears the profile's website-offer flag.
 */
using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.UpgradedInternetPopUp
{
    /// <summary>
    /// The fans ask for a new website: building it costs the price and grows the fans. Closing it
    /// ends the website offer.
    /// </summary>
    public sealed class UpgradedInternetPopUpWindow : OfferPopUpWindowController<UpgradedInternetPopUpModel>
    {
        /// <summary>
        /// Adds nothing to the base; the texts come from the model change instead.
        /// </summary>
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
        }

        protected override void OnPopUpWindowModelChanged(UpgradedInternetPopUpModel model)
        {
            _caption.text = AppConfig.Texts.OfferWindow.UpgradedInternetTitle;
            // The text has its own $ before the price.
            _text.text = string.Format(AppConfig.Texts.OfferWindow.UpgradedInternetDescription,
                UIService.FormatNumberWithThousandSeparator(model.Price),
                UIService.FormatNumberWithThousandSeparator(model.Fans.Amount),
                UIService.FormatNumberWithThousandSeparator(model.NewFans));
            _okButtonText.text = AppConfig.Texts.OfferWindow.UpgradedInternetOkBtnTxt;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.UpgradedInternetCancelBtnTxt;
            _closeButtonText.text = AppConfig.Texts.OfferWindow.UpgradedInternetScndOkBtnTxt;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Clears the profile's website-offer flag whenever the window closes.
            PopUpWindowModel.UserProfile.isInternetUpdated = false;
        }

        protected override void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
            UserService.ConsumeMoney(PopUpWindowModel.Price);
            // NewFans replaces the count rather than adding to it, as in the training offer.
            PopUpWindowModel.Fans.Amount = PopUpWindowModel.NewFans;
            PopUpWindowModel.Fans.SetChanged();

            ShowAnswer(AppConfig.Texts.OfferWindow.UpgradedInternetScndDescription);
        }
    }
}
