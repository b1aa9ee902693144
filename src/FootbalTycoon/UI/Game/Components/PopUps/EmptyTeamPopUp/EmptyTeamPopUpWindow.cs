using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.EmptyTeamPopUp
{
    /// <summary>
    /// Shown instead of the practice window when the team has no players.
    /// </summary>
    public sealed class EmptyTeamPopUpWindow : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _text.text = AppConfig.Texts.EmptyTeamPopUpWindow.PopUpText;
            _okButtonText.text = AppConfig.Texts.EmptyTeamPopUpWindow.Button;
        }
    }
}
