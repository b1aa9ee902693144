/*
 * A base for one-button message pop-ups. Subclasses fill the caption and text fields, and the OK
 * click plays a sound and closes the window.
 */
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Components
{
    /// <summary>
    /// Pop-up that shows a caption and a text and closes on its one button
    /// </summary>
    public abstract class MessagePopUpWindowController : PopUpWindowController
    {
        #region Fields
        [SerializeField]
        protected TextMeshProUGUI _caption;
        [SerializeField]
        protected TextMeshProUGUI _text;
        [SerializeField]
        protected ExtendedButton _okButton;
        [SerializeField]
        protected TextMeshProUGUI _okButtonText;
        #endregion

        #region PopUpWindowController Class Members
        /// <summary>
        /// The listener added here is removed in OnReleaseResources, so the pair must stay matched.
        /// </summary>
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
        #endregion

        #region Virtual Methods
        /// <summary>
        /// An override that skips base must close the window itself.
        /// </summary>
        protected virtual void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
        #endregion
    }
}
