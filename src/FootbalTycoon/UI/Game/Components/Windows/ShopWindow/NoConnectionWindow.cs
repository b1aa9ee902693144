/*
 * Shows a no-connection message with an OK button, taking both texts from AppConfig at start.
 * Pressing OK only deactivates the GameObject, so the same instance can be shown again. The click
 * listener is added in OnStart and removed in OnReleaseResources.
 */
using FootbalTycoon.Configs;
using FootbalTycoon.UI.Components;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.ShopWindow
{
    public sealed class NoConnectionWindow : MGComponent
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private TextMeshProUGUI _textOk;
        [SerializeField] private ExtendedButton _okButton;

        protected override void OnStart()
        {
            base.OnStart();
            _text.text = AppConfig.Texts.Shop.NoConnectionWindowText;
            _textOk.text = AppConfig.Texts.Shop.NoConnectionWindowButton;
            _okButton.PointerClick.AddListener(OnCloseButtonClick);
        }
        
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnCloseButtonClick);
        }
        
        private void OnCloseButtonClick()
        {
            gameObject.SetActive(false);
        }
    }
}
