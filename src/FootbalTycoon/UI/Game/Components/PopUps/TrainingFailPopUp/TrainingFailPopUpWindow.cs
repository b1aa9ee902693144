using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.TrainingFailPopUp
{
    /// <summary>
    /// Ends a practice whose mini-game was missed: the team keeps the fitness the bars gave; its
    /// close closes the practice window.
    /// </summary>
    public class TrainingFailPopUpWindow : PopUpWindowController
    {
        [SerializeField] private TextMeshProUGUI _caption;
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private TextMeshProUGUI _textOk;
        [SerializeField] private ExtendedButton _okButton;

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            var team = MonoSingleton<AppController>.Instance.Model.Team;
            _caption.text = AppConfig.Texts.MiniGameWindows.MissedText;
            _text.text = string.Format(AppConfig.Texts.PracticeScreen.FitnessCaption, Mathf.Round(team.FitnessCoef * 100f));
            _textOk.text = AppConfig.Texts.EmptyTeamPopUpWindow.Button;
            _okButton.PointerClick.AddListener(Close);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            _okButton.PointerClick.RemoveListener(Close);
        }
    }
}
