/*
 * Provides an on/off toggle that flips its state on each click, shows the matching on or off
 * sprite, and reports the new value through ValueChanged.
 */
using System;
using FootbalTycoon.UI.Components;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

using ActionUtils = SyroLio.Core.ActionUtils;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
    public sealed class SettingsToggle : MGComponent
    {
        public Action<bool> ValueChanged = null;

        [SerializeField] private Sprite _onSprite;
        [SerializeField] private Sprite _offSprite;
        [SerializeField] private Image _toggleImage;
        [SerializeField] private ExtendedButton _button;

        private bool _isToggled;

        
        /// <summary>
        /// Any set, from code or from a click, runs ValueChanged even when the value is unchanged,
        /// and does so before the sprite is swapped.
        /// </summary>
        public bool IsToggled
        {
            get { return _isToggled; }
            set
            {
                _isToggled = value;
                ActionUtils.SafeInvoke(ValueChanged, value);
                _toggleImage.sprite = value ? _onSprite : _offSprite;
            }
        }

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

        private void OnButtonClicked()
        {
            // Going through the property means a click fires ValueChanged and updates the sprite
            // just as setting it from code would.
            IsToggled = !IsToggled;
        }
    }
}
