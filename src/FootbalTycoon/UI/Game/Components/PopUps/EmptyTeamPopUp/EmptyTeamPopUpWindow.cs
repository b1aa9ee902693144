using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.EmptyTeamPopUp
{
    /// <summary>
    /// Shown instead of the practice window when the team has no players.
    /// </summary>
    public sealed class EmptyTeamPopUpWindow : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _okButton;
        [SerializeField]
        private TextMeshProUGUI _okButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _text.text = AppConfig.Texts.EmptyTeamPopUpWindow.PopUpText;
            _okButtonText.text = AppConfig.Texts.EmptyTeamPopUpWindow.Button;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
