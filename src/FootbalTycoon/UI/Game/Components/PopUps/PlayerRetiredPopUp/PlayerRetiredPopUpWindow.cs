/*
 * Shows a notice that a player has retired, filled from the Player model. The caption carries the
 * player's upper-cased full name and the body his role name and full name, each placed into a
 * configured format string. The OK button plays a click and closes. The Player property hands the
 * same model back to code that reads the window after it closes.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.PlayerRetiredPopUp
{
    /// <summary>
    /// Tells that a player has retired; the opener reads Player on close to make his youth
    /// replacement.
    /// </summary>
    public sealed class PlayerRetiredPopUpWindow : PopUpWindowControllerWithModel<Player>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _okButton;
        [SerializeField]
        private TextMeshProUGUI _okButtonText;

        public Player Player => PopUpWindowModel;

        protected override void OnStart()
        {
            base.OnStart();
            // Added in OnStart and removed in OnReleaseResources, so each window instance holds
            // exactly one OK listener.
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
        }

        protected override void OnPopUpWindowModelChanged(Player model)
        {
            // ToUpper uses the current culture, so the caption's letter case follows the device
            // locale.
            _caption.text = string.Format(AppConfig.Texts.PlayerRetiredPopUp.CaptionFormat, model.FullName.ToUpper());
            _text.text = string.Format(AppConfig.Texts.PlayerRetiredPopUp.Description, model.Role.GetRoleName(), model.FullName);
            _okButtonText.text = AppConfig.Texts.PlayerRetiredPopUp.ButtonCaption;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
