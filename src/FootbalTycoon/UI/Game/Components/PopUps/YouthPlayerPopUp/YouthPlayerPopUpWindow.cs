/*
 * Shows which youth player has joined the team, with the player's full name put into both the
 * caption and the description and the button text taken from the config. The OK listener is added
 * in OnStart and removed again in OnReleaseResources. Tapping OK plays a click sound and closes
 * the window.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.YouthPlayerPopUp
{
    /// <summary>
    /// Introduces the youth player who joined the team in place of a retired one.
    /// </summary>
    public sealed class YouthPlayerPopUpWindow : PopUpWindowControllerWithModel<Player>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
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

        protected override void OnPopUpWindowModelChanged(Player model)
        {
            // The caption and description formats both take the player's name as their only
            // argument, so each format can place the name wherever its text needs it.
            _caption.text = string.Format(AppConfig.Texts.YouthPlayerPopUp.Caption, model.FullName);
            _text.text = string.Format(AppConfig.Texts.YouthPlayerPopUp.Description, model.FullName);
            _okButtonText.text = AppConfig.Texts.YouthPlayerPopUp.TextButton;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
