/*
 * Shows a message in a panel that the OK button hides again. SetActive switches the panel on and
 * fills in the message, while the OK label is set once at start from the shop's no-connection
 * button text.
 */
using FootbalTycoon.UI.Components;
using SyroLio.UI;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
    public class InformationWindow : MGComponent
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private TextMeshProUGUI _textOk;
        [SerializeField] private ExtendedButton _okButton;
        
        protected override void OnStart()
        {
            base.OnStart();
            _textOk.text = AppConfig.Texts.Shop.NoConnectionWindowButton;
            _okButton.PointerClick.AddListener(OnCloseButtonClick);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
             _okButton.PointerClick.RemoveListener(OnCloseButtonClick);
        }

        public void SetActive(string text)
        {
            gameObject.SetActive(true);
            _text.text = text;
        }

        private void OnCloseButtonClick()
        {
            gameObject.SetActive(false);
        }
    }
}
