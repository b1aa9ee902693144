using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.InsiderOfferPopUp
{
    /// <summary>
    /// An insider tip: investing a share of the money gains that share, or, when caught, costs it
    /// as a fine, at even odds. Closing it ends the insider offer.
    /// </summary>
    public sealed class InsiderOfferPopUpWindow : OfferPopUpWindowController<UserProfile>
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            // The same share is invested and fined, e.g. 0.1 shows as 10%.
            var percent = Mathf.RoundToInt(AppConfig.Offers.InsiderOfferIncome * 100);
            _caption.text = string.Format(AppConfig.Texts.OfferWindow.InsiderOfferTopText, percent);
            _text.text = string.Format(AppConfig.Texts.OfferWindow.InsiderOfferBotText, percent);
            _okButtonText.text = AppConfig.Texts.OfferWindow.InsiderOfferOkBtnText;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.InsiderOfferNoBtnText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.IsInsiderOffer = false;
        }

        protected override void OnOkButtonClicked()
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
                _caption.gameObject.SetActive(false);
                ShowAnswer(AppConfig.Texts.OfferWindow.InsiderOfferFineText);
            }
        }
    }
}
