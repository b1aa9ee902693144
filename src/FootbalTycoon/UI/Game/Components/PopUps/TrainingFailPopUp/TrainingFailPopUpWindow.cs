using FootbalTycoon.UI.Components;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.TrainingFailPopUp
{
    /// <summary>
    /// Ends a practice whose mini-game was missed: the team keeps the fitness the bars gave; its
    /// close closes the practice window.
    /// </summary>
    public class TrainingFailPopUpWindow : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            var team = MonoSingleton<AppController>.Instance.Model.Team;
            _caption.text = AppConfig.Texts.MiniGameWindows.MissedText;
            _text.text = string.Format(AppConfig.Texts.PracticeScreen.FitnessCaption, Mathf.Round(team.FitnessCoef * 100f));
            _okButtonText.text = AppConfig.Texts.EmptyTeamPopUpWindow.Button;
        }
    }
}
