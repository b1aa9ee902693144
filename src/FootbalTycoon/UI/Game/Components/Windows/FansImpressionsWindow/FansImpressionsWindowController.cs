/*
 * Tells the player how the fans took the last match. The texts are chosen in OnPopUpStart from a
 * bool in args[0] and don't depend on the UserProfile model. When the window closes for any
 * reason, the profile's IsCheeringFans flag is cleared. The close button plays a sound and closes.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.FansImpressionsWindow
{
    /// <summary>
    /// How the fans took the last match: cheering after a win (args[0] true), devastated
    /// otherwise. Closing it ends the cheering fans notice.
    /// </summary>
    public sealed class FansImpressionsWindowController : PopUpWindowControllerWithModel<UserProfile>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _closeButton;

        protected override void OnStart()
        {
            base.OnStart();
            _closeButton.PointerClick.AddListener(OnCloseButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _closeButton.PointerClick.RemoveListener(OnCloseButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            // args[0] must be a boxed bool. A missing argument or a value of any other type throws
            // here, before any text is set.
            var win = (bool) args[0];
            _caption.text = win
                ? AppConfig.Texts.FansImpressionsWindow.TitleCheering
                : AppConfig.Texts.FansImpressionsWindow.TitleDevastated;
            _text.text = win
                ? AppConfig.Texts.FansImpressionsWindow.MessageCheeringText
                : AppConfig.Texts.FansImpressionsWindow.MessageDevastatedText;
        }

        /// <summary>
        /// Empty because both texts depend only on the win flag passed at start.
        /// </summary>
        protected override void OnPopUpWindowModelChanged(UserProfile model)
        {
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // The flag is reset in OnClosed rather than in the button handler, so it is cleared
            // however the window gets closed.
            PopUpWindowModel.IsCheeringFans = false;
        }

        private void OnCloseButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
