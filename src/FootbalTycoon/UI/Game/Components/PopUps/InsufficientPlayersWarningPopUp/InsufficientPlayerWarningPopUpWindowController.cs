using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.InsufficientPlayersWarningPopUp
{
    /// <summary>
    /// Warns that the squad is too small to play the next match.
    /// </summary>
    public sealed class InsufficientPlayerWarningPopUpWindowController : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.InsufficientPlayerWarningPopUpWindow.Caption;
            _text.text = AppConfig.Texts.InsufficientPlayerWarningPopUpWindow.Text;
            _okButtonText.text = AppConfig.Texts.InsufficientPlayerWarningPopUpWindow.Button;
        }
    }
}
