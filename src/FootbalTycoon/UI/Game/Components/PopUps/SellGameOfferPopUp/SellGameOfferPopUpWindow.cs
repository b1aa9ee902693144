using System.Linq;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.SellGameOfferPopUp
{
    /// <summary>
    /// Offers money for losing the next match. Selling loses the match at once and, at even odds,
    /// pays the money or fines the club. Closing ends the offer: after a sale the round's results
    /// follow, otherwise the match chain goes on.
    /// </summary>
    public sealed class SellGameOfferPopUpWindow : OfferPopUpWindowController<SellGameOfferPopUpModel>
    {
        private bool _isSold;

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            _isSold = false;
            _caption.text = string.Format(AppConfig.Texts.OfferWindow.SellGameOfferTopText,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(PopUpWindowModel.Income)));
            _text.text = string.Format(AppConfig.Texts.OfferWindow.SellGameOfferBotText,
                string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(PopUpWindowModel.Fine)));
            _okButtonText.text = AppConfig.Texts.OfferWindow.SellGameOfferOkBtnText;
            _cancelButtonText.text = AppConfig.Texts.OfferWindow.SellGameOfferNoBtnText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.User.IsSellGameOffer = false;
        }

        protected override void CloseAndDisable()
        {
            // After a sale the round's results come while this window is still open, as after a
            // played match, so their clock tick opens no pop-up; they close this window again.
            if (_isSold && PopUpController.Instance.ActiveWindows.Any(w => w.PopUp == this))
            {
                MonoSingleton<MainSingletonController>.Instance.ShowMatchResultsWindows();
                return;
            }

            base.CloseAndDisable();

            if (!_isSold)
            {
                MonoSingleton<MainSingletonController>.Instance.UpdateTime(UpdatedAppModel.Instance.User.CurrentGameTime);
            }
        }

        protected override void OnOkButtonClicked()
        {
            _isSold = true;
            MonoSingleton<MainSingletonController>.Instance.SellNextMatch(PopUpWindowModel.Match);
            _caption.gameObject.SetActive(false);

            if (MathUtil.random(0f, 1f) < AppConfig.Offers.SellGameOfferWinChance)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferSuccess);
                UserService.AddMoney(PopUpWindowModel.Income);
                ShowAnswer(AppConfig.Texts.OfferWindow.SellGameOfferSuccessText);
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferFail);
                UserService.ConsumeMoney(PopUpWindowModel.Fine);
                ShowAnswer(AppConfig.Texts.OfferWindow.SellGameOfferFineText);
            }
        }
    }
}
