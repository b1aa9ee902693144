/*
 * Switches a restore-purchases button between usable and dimmed, setting whether it can be clicked
 * and fading both its CanvasGroup and its TextMeshPro label.
 */
using FootbalTycoon.UI.Components;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
    public class RestorePurchasesButton : MGComponent
    {
        private const float kDisabledAlpha = 0.75f;

        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private ExtendedButton _button;
        [SerializeField] private TextMeshProUGUI _text;

        public ExtendedButton Button => _button;

        public TextMeshProUGUI Text => _text;

        public void SetActive(bool isActive)
        {
            var alpha = isActive ? 1.0f : kDisabledAlpha;
           _button.interactable = isActive;
           _canvasGroup.alpha =  alpha;
           // The colour is rebuilt from the label's own RGB, so only its transparency changes: 1
           // when active and 0.75 when not.
           _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, alpha);
        }
    }
}
