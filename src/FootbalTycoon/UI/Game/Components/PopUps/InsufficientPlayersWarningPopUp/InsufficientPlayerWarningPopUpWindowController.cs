using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.InsufficientPlayersWarningPopUp
{
    /// <summary>
    /// Warns that the squad is too small to play the next match.
    /// </summary>
    public sealed class InsufficientPlayerWarningPopUpWindowController : PopUpWindowController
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
            _caption.text = AppConfig.Texts.InsufficientPlayerWarningPopUpWindow.Caption;
            _text.text = AppConfig.Texts.InsufficientPlayerWarningPopUpWindow.Text;
            _buttonText.text = AppConfig.Texts.InsufficientPlayerWarningPopUpWindow.Button;
        }

        private void OnButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Close();
        }
    }
}
