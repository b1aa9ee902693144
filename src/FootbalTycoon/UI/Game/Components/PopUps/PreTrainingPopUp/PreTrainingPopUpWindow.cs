using FootbalTycoon.UI.Components;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.PreTrainingPopUp
{
    /// <summary>
    /// Announces the training mini-game and the fitness boost it offers; opened with the boost in
    /// percent, and its close starts the mini-game.
    /// </summary>
    public class PreTrainingPopUpWindow : PopUpWindowController
    {
        [SerializeField] private TextMeshProUGUI _caption;
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private TextMeshProUGUI _textOk;
        [SerializeField] private ExtendedButton _okButton;

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            _caption.text = AppConfig.Texts.PracticeScreen.PracticeBonus;
            _text.text = string.Format(AppConfig.Texts.PracticeScreen.PreTrainingText, (int)args[0]);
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
