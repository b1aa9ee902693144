/*
 * A yes or no prompt shown before time jumps to the next match. The caller passes the caption as
 * the first argument and reads Result after the window has closed.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.FastForwardVerificationPopUp
{
    /// <summary>
    /// Asks before time jumps to the next match; args[0] is the caption.
    /// </summary>
    public sealed class FastForwardVerificationPopUpWindowController : PopUpWindowController
    {
        /// <summary>
        /// Set by the yes (true) or no (false) button just before the window closes.
        /// </summary>
        public bool Result;
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _yesButton;
        [SerializeField]
        private TextMeshProUGUI _yesButtonText;
        [SerializeField]
        private ExtendedButton _noButton;
        [SerializeField]
        private TextMeshProUGUI _noButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _yesButton.PointerClick.AddListener(OnYesButtonClicked);
            _noButton.PointerClick.AddListener(OnNoButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _yesButton.PointerClick.RemoveListener(OnYesButtonClicked);
            _noButton.PointerClick.RemoveListener(OnNoButtonClicked);
        }

        /// <summary>
        /// Result is reset so a reused window never carries the last answer. args[0] must be a
        /// string; a missing or non-string argument throws.
        /// </summary>
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            Result = false;
            _caption.text = (string) args[0];
            _text.text = AppConfig.Texts.MainScreen.FastForwardText;
            _yesButtonText.text = AppConfig.Texts.MainScreen.FastForwardYesButton;
            _noButtonText.text = AppConfig.Texts.MainScreen.FastForwardNoButton;
        }

        /// <summary>
        /// Result is set before Close, so anything reacting to the close already sees the answer.
        /// </summary>
        private void OnYesButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Result = true;
            Close();
        }

        /// <summary>
        /// Declining uses the plain click sound; yes uses the OK sound.
        /// </summary>
        private void OnNoButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Result = false;
            Close();
        }
    }
}
