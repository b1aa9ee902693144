using System.Linq;
using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.GameDisqualificationPopUp
{
    /// <summary>
    /// Tells that the match was lost for lack of players; args[0] is the MainSingletonController,
    /// which shows the round's results once this closes.
    /// </summary>
    public sealed class GameDisqualificationPopUpWindowController : MessagePopUpWindowController
    {
        private MainSingletonController _mainSingletonController;

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _mainSingletonController = (MainSingletonController) args[0];
            _caption.text = AppConfig.Texts.GameDisqualificationPopUpWindow.Caption;
            _text.text = AppConfig.Texts.GameDisqualificationPopUpWindow.Text;
            _okButtonText.text = AppConfig.Texts.GameDisqualificationPopUpWindow.Button;
        }

        protected override void CloseAndDisable()
        {
            // The round's results come while this window is still open, as after a played match,
            // so their clock tick opens no pop-up; they close this window again.
            if (PopUpController.Instance.ActiveWindows.Any(w => w.PopUp == this))
            {
                _mainSingletonController.ShowMatchResultsWindows();
                return;
            }

            base.CloseAndDisable();
        }
    }
}
