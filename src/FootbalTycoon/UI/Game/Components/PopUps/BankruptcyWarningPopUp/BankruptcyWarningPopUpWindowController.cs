using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.BankruptcyWarningPopUp
{
    /// <summary>
    /// Warns once that the club closes if its balance is still too low when the deadline comes.
    /// </summary>
    public sealed class BankruptcyWarningPopUpWindowController : PopUpWindowController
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
            _caption.text = AppConfig.Texts.BankruptcyWindow.BankruptcyWarningLabel;
            _text.text = AppConfig.Texts.BankruptcyWindow.BankruptcyWarningText;
            _buttonText.text = AppConfig.Texts.BankruptcyWindow.BankruptcyWarningButton;
        }

        private void OnButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Close();
        }
    }
}
