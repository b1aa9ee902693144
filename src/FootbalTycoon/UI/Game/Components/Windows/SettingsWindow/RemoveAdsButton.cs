/*
 * Switches a remove-ads button between usable and dimmed by toggling whether it can be clicked and
 * by fading its CanvasGroup and its label.
 */
using FootbalTycoon.UI.Components;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
    public class RemoveAdsButton : MGComponent
    {
        private const float kDisabledAlpha = .75f;

        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private ExtendedButton _button;
        [SerializeField] private Text _text;

        public ExtendedButton Button => _button;

        public Text Text => _text;

        public void SetActive(bool isActive)
        {
            var alpha = isActive ? 1.0f : kDisabledAlpha;
            _button.interactable = isActive;
            _canvasGroup.alpha = alpha;
            // Only the alpha changes, so the label keeps its colour. If the label sits under the
            // same CanvasGroup, the two fades multiply: 0.75 × 0.75 = 0.5625.
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, alpha);
        }
    }
}
