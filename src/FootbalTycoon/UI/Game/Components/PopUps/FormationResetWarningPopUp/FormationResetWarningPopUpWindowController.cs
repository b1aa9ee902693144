using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.FormationResetWarningPopUp
{
    /// <summary>
    /// Tells that the team's formation was reset; the caller clears the pending notice.
    /// </summary>
    public sealed class FormationResetWarningPopUpWindowController : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _button;
        [SerializeField]
        private TextMeshProUGUI _buttonText;

        protected override void OnStart()
        {
            base.OnStart();
            _button.PointerClick.AddListener(OnButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _button.PointerClick.RemoveListener(OnButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.FormationResetWarningPopUpWindow.Caption;
            _text.text = AppConfig.Texts.FormationResetWarningPopUpWindow.Text;
            _buttonText.text = AppConfig.Texts.FormationResetWarningPopUpWindow.Button;
        }

        private void OnButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Close();
        }
    }
}
