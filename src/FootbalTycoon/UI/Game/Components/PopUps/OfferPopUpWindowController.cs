/*
 * A base for offer pop-ups. On open it plays the offer sound and hides the close button.
 * Subclasses fill the texts from the model and handle acceptance, usually by calling ShowAnswer,
 * which swaps the accept and decline buttons for the close button. Declining and closing the
 * answer share one handler that only closes the window.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps
{
    /// <summary>
    /// An offer in two steps: a caption and a text with accept and decline buttons, then the
    /// answer with one button that closes it
    /// </summary>
    /// <typeparam name="T">Type of the offer's model</typeparam>
    public abstract class OfferPopUpWindowController<T> : PopUpWindowControllerWithModel<T>
        where T : Observable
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
        [SerializeField]
        protected ExtendedButton _cancelButton;
        [SerializeField]
        protected TextMeshProUGUI _cancelButtonText;
        [SerializeField]
        protected ExtendedButton _closeButton;
        [SerializeField]
        protected TextMeshProUGUI _closeButtonText;
        #endregion

        #region Properties
        /// <summary>
        /// Subclasses override this to change the sound played on open.
        /// </summary>
        protected virtual SoundEffect OfferSound
        {
            get { return SoundEffect.Offer; }
        }
        #endregion

        #region PopUpWindowController Class Members
        protected override void OnStart()
        {
            base.OnStart();
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
            // Declining and closing the answer share one handler, so declining changes no state
            // here.
            _cancelButton.PointerClick.AddListener(OnCloseButtonClicked);
            _closeButton.PointerClick.AddListener(OnCloseButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
            _cancelButton.PointerClick.RemoveListener(OnCloseButtonClicked);
            _closeButton.PointerClick.RemoveListener(OnCloseButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            MonoSingleton<SoundManager>.Instance.PlayEffect(OfferSound);
            // The close button stays hidden until ShowAnswer.
            _closeButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Empty here; subclasses override it to fill their texts.
        /// </summary>
        protected override void OnPopUpWindowModelChanged(T model)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// The second step: the answer's text, and the close button in place of the offer's
        /// </summary>
        protected void ShowAnswer(string text)
        {
            _text.text = text;
            _okButton.gameObject.SetActive(false);
            _cancelButton.gameObject.SetActive(false);
            _closeButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Called on accept. The base never closes the window here, so the subclass must close it
        /// or call ShowAnswer.
        /// </summary>
        protected abstract void OnOkButtonClicked();

        private void OnCloseButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
        #endregion
    }
}
