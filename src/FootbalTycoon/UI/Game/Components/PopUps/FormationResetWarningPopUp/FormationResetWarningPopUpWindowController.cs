using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.FormationResetWarningPopUp
{
    /// <summary>
    /// Tells that the team's formation was reset; the caller clears the pending notice.
    /// </summary>
    public sealed class FormationResetWarningPopUpWindowController : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.FormationResetWarningPopUpWindow.Caption;
            _text.text = AppConfig.Texts.FormationResetWarningPopUpWindow.Text;
            _okButtonText.text = AppConfig.Texts.FormationResetWarningPopUpWindow.Button;
        }
    }
}
