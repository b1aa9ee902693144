using FootbalTycoon.UI.Components;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.TrainingSuccessPopUp
{
    /// <summary>
    /// Ends a practice that went well: shows the team's fitness after it; its close closes the
    /// practice window.
    /// </summary>
    public class TrainingSuccessPopUpWindow : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            var team = MonoSingleton<AppController>.Instance.Model.Team;
            _caption.text = AppConfig.Texts.PracticeScreen.PracticeBonus;
            _text.text = string.Format(AppConfig.Texts.PracticeScreen.FitnessCaption, Mathf.Round(team.FitnessCoef * 100f));
            _okButtonText.text = AppConfig.Texts.EmptyTeamPopUpWindow.Button;
        }
    }
}
