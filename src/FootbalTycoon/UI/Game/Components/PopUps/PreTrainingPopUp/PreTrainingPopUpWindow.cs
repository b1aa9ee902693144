using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.PreTrainingPopUp
{
    /// <summary>
    /// Announces the training mini-game and the fitness boost it offers; opened with the boost in
    /// percent, and its close starts the mini-game.
    /// </summary>
    public class PreTrainingPopUpWindow : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            _caption.text = AppConfig.Texts.PracticeScreen.PracticeBonus;
            _text.text = string.Format(AppConfig.Texts.PracticeScreen.PreTrainingText, (int)args[0]);
            _okButtonText.text = AppConfig.Texts.EmptyTeamPopUpWindow.Button;
        }
    }
}
