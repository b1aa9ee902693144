/*
 * A bribe offer built on the two-step offer window. It fills its texts from the model, and on
 * acceptance adds money, takes away fans and shows the answer text. Any close clears the profile's
 * bribe flag.
 */
using System;
using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.BribeOfferPopUp
{
    /// <summary>
    /// A bribe offer: taking it adds the money and loses the fans, then thanks the owner;
    /// declining changes nothing. Closing it ends the bribe offer.
    /// </summary>
    public sealed class BribeOfferPopUpWindow : OfferPopUpWindowController<BribeOfferPopUpModel>
    {
        protected override SoundEffect OfferSound
        {
            get { return SoundEffect.BribeOffer; }
        }

        protected override void OnPopUpWindowModelChanged(BribeOfferPopUpModel model)
        {
            _caption.text = AppConfig.Texts.OfferWindow.BribeOfferTopText;
            // The amount is grouped in thousands and wrapped in the funds format; the fans lost
            // are grouped in thousands too.
            _text.text = string.Format(AppConfig.Texts.OfferWindow.BribeOfferBotText,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.Amount)),
                UIService.FormatNumberWithThousandSeparator(model.FansLost));
            _okButtonText.text = AppConfig.Texts.OfferWindow.BribeOfferOkBtnText;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.BribeOfferCancelBtnText;
            _closeButtonText.text = AppConfig.Texts.OfferWindow.BribeOfferScndConfirmText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Runs on accept or decline alike, so the offer never comes back after this window
            // closes.
            PopUpWindowModel.UserProfile.IsBribeOffer = false;
        }

        protected override void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
            UserService.AddMoney(PopUpWindowModel.Amount);
            // Fans never go below zero. For example, 300 fans losing 500 leaves 0.
            PopUpWindowModel.Fans.Amount = Math.Max(0, PopUpWindowModel.Fans.Amount - PopUpWindowModel.FansLost);
            // Observers of Fans are told about the new amount.
            PopUpWindowModel.Fans.SetChanged();

            // The caption is hidden for the answer step.
            _caption.gameObject.SetActive(false);
            ShowAnswer(AppConfig.Texts.OfferWindow.BribeOfferSecondBotText);
        }
    }
}
