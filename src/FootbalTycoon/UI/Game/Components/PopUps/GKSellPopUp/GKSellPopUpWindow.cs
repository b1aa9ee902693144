/*
 * A one-button notice about the missing goalkeeper. It takes no arguments and no model, sets all
 * its texts from config when it starts, and closes on OK.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.GKSellPopUp
{
    /// <summary>
    /// Notice that the line-up lacks a goalkeeper, so only a goalkeeper can fill the place.
    /// </summary>
    public sealed class GKSellPopUpWindow : PopUpWindowController
    {
        [SerializeField] private TextMeshProUGUI _caption;
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private TextMeshProUGUI _buttonText;
        [SerializeField] private ExtendedButton _okButton;

        protected override void OnStart()
        {
            base.OnStart();

            // The texts are set in OnStart because nothing passed at open time changes them.
            _caption.text = AppConfig.Texts.GKSellPopUp.Caption;
            _text.text = AppConfig.Texts.GKSellPopUp.Text;
            _buttonText.text = AppConfig.Texts.GKSellPopUp.Button;
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Removes the listener added in OnStart.
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
