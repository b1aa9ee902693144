/*
 * Base for pop-up windows. Init calls OnPopUpStart, which starts the opening tween and registers
 * the back-button handler, then sets the starting scale or alpha. Input on the window's
 * CanvasGroup stays off until the opening tween ends. If configured, the canvas that created the
 * window is disabled shortly after it opens and re-enabled when it closes. Close runs OnClosed,
 * plays the closing tween, then deactivates this canvas and raises Closed. The generic subclass
 * casts the untyped model to T and clears it once the window is closed.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Commands;
using System;
using DG.Tweening;
using UnityEngine;

namespace FootbalTycoon.UI.Components
{
    public abstract class PopUpWindowController : MGComponentWithModel<Observable>
    {
        #region Constants
        /// <summary>
        /// Scale the window starts from when opening and shrinks to when closing, if it is
        /// scalable.
        /// </summary>
        private const float kWindowScaleTweenAmplitude = 0.5f;
        private const float kScalingTweenTime = 0.2f;
        /// <summary>
        /// Zero: used both as the fade tween length and as the starting alpha in Init, so fades end
        /// in a zero-length tween.
        /// </summary>
        private const float kFadingTime = 0;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised from CloseAndDisable after this window's canvas is deactivated.
        /// </summary>
        public event Action<PopUpWindowController> Closed;
        #endregion

        #region Exposed to inspector properties 
        [SerializeField] private CanvasGroup _tweenableWindow;
        [SerializeField] private bool _isScalable;
        /// <summary>
        /// When set, the creator canvas is disabled while this window is open and re-enabled on
        /// close.
        /// </summary>
        [SerializeField] private bool _hideMainCanvas;
        #endregion

        #region Public Properties
        /// <summary>
        /// Assigned only through SetCanvases; CloseAndDisable reads it, so it must be set before
        /// the window closes.
        /// </summary>
        public Canvas ThisCanvas
        {
            get;
            private set;
        }

        /// <summary>
        /// Return Canvas in which window had creater
        /// </summary>
        protected Canvas CreatorCanvas
        {
            get;
            private set;
        }

        protected CanvasGroup TweenableWindow
        {
            get { return _tweenableWindow; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Set Creator Canvas
        /// </summary>
        /// <param name="creatorCanvas">Creator Canvas</param>
        public void SetCreatorCanvas(Canvas creatorCanvas)
        {
            CreatorCanvas = creatorCanvas;
        }

        /// <summary>
        /// Set This and Creator Canvases
        /// </summary>
        /// <param name="creatorCanvas">Creator Canvas</param>
        /// <param name="thisCanvas">This Canvas</param>
        public void SetCanvases(Canvas creatorCanvas, Canvas thisCanvas)
        {
            CreatorCanvas = creatorCanvas;
            ThisCanvas = thisCanvas;
        }

        /// <summary>
        /// Call this function after initialization
        /// </summary>
        public void Init(params object[] args)
        {
            // OnPopUpStart starts the tweens before the scale or alpha below is set. The tweens
            // still begin from these values, because DOTween reads a tween's start value when it
            // first updates.
            OnPopUpStart(args);
                        
            if (_isScalable)
                _tweenableWindow.transform.localScale = kWindowScaleTweenAmplitude * Vector3.one;
            else
                _tweenableWindow.alpha = kFadingTime;
        }
        
        /// <summary>
        /// Close As Popup and - if needed - hide canvas behinde
        /// </summary>
        public void Close()
        {
            // Re-enabled before the closing tween so the content behind is visible while the
            // window shrinks or fades.
            if (_hideMainCanvas && null != CreatorCanvas)
                CreatorCanvas.enabled = true;
            
            // Runs before the closing tween, so the back-button handler is gone and can't start a
            // second Close during the animation.
            OnClosed();

            // The closing tween ends in CloseAndDisable in both branches.
            if (_isScalable)
                DownscaleWindow(CloseAndDisable);
            else
                FadeOut(CloseAndDisable);
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Calls when window is opened
        /// </summary>
        protected virtual void OnPopUpStart(params object[] args)
        {
            // Input stays blocked until the opening tween's callback turns it back on.
            SetTweenGroupInteractableState(false);
            
            if (_isScalable)
            {
                UpscaleWindow(() =>
                {
                    SetTweenGroupInteractableState(true);
                });
            }
            else
            {
                FadeIn(() =>
                {
                    SetTweenGroupInteractableState(true);
                });
            }

            // Removed again in OnClosed and OnReleaseResources.
            AndroidBackButtonController.Instance.AddHandler(OnAndroidBackButtonDown);
            
            // Hides the device activity indicator once a pop-up is opening.
            Handheld.StopActivityIndicator();
        }

        /// <summary>
        /// Default implementaion of a handler for android back button
        /// </summary>
        protected virtual void OnAndroidBackButtonDown()
        {
            Close();
        }

        protected virtual void OnClosed()
        {
            AndroidBackButtonController.Instance.RemoveHandler(OnAndroidBackButtonDown);
        }

        #endregion

        #region MGComponent Class Members
        /// <summary>
        /// The untyped base ignores model changes; the generic subclass seals its own override.
        /// </summary>
        protected override void OnModelChanged(Observable model)
        {

        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            AndroidBackButtonController.Instance.RemoveHandler(OnAndroidBackButtonDown);
        }
        #endregion

        #region Private Methods

        protected void ExecuteAfterDelay(float delay, Action action)
        {
            // Runs a TimeCommand with the given delay on this object and invokes the action when
            // its async token responds.
            MonoCommand.ExecuteOn<TimeCommand>(gameObject, delay)
                .AsyncToken.AddResponder(new Responder<StateCommand>(c =>
                {
                    ActionUtils.SafeInvoke(action);
                }));
        }
        
        /// <summary>
        /// Turn off and on button input of tweenable CanvasGroup 
        /// </summary>
        /// <param name="isInteractable"></param>
        void SetTweenGroupInteractableState(bool isInteractable)
        {
            // Set to the opposite value first, so the final assignment always changes the
            // property.
            _tweenableWindow.interactable = !isInteractable;
            _tweenableWindow.interactable = isInteractable;

            // if window is opened, hide creator canvas
            if (isInteractable && _hideMainCanvas && null != CreatorCanvas)
            {                
                // Hidden half a second after the window becomes interactive; Close and
                // CloseAndDisable enable it again.
                ExecuteAfterDelay(0.5f, () =>
                {
                    CreatorCanvas.enabled = false;
                });                
            }
        }

        void FadeIn(Action completeCallback)
        {
            // With kFadingTime at zero, the callback comes after a zero-length tween rather than
            // at once.
            _tweenableWindow.DOFade(1.0f, kFadingTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                ActionUtils.SafeInvoke(completeCallback);
            }).Play();
        }

        void FadeOut(Action completeCallback)
        {
            _tweenableWindow.DOFade(0.0f, kFadingTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                ActionUtils.SafeInvoke(completeCallback);
            }).Play();
        }

        void UpscaleWindow(Action completeCallback)
        {
            // Scalable windows also fade to full alpha. Only the scale tween reports completion,
            // so the callback fires after 0.2 s.
            FadeIn(null);

            _tweenableWindow.transform.DOScale(1.0f, kScalingTweenTime).SetEase(Ease.OutSine).OnComplete(() =>
            {
                ActionUtils.SafeInvoke(completeCallback);
            }).Play();
        }

        void DownscaleWindow(Action completeCallback)
        {
            _tweenableWindow.transform.DOScale(kWindowScaleTweenAmplitude, kScalingTweenTime).SetEase(Ease.OutSine).OnComplete(() =>
            {
                ActionUtils.SafeInvoke(completeCallback);
            }).Play();
        }

        /// <summary>
        /// Deactivates the canvas object before raising Closed, so handlers see the window as
        /// already hidden.
        /// </summary>
        protected virtual void CloseAndDisable()
        {
            ThisCanvas.gameObject.SetActive(false);
            ActionUtils.SafeInvoke(Closed, this);

            if (_hideMainCanvas && null != CreatorCanvas)
                CreatorCanvas.enabled = true;
        }
        #endregion
    }

    /// <summary>
    /// Pop Up Window controller class which uses model
    /// </summary>
    /// <typeparam name="T">Type of using model</typeparam>
    public abstract class PopUpWindowControllerWithModel<T> : PopUpWindowController
        where T : Observable
    {
        #region Public Properties
        public T PopUpWindowModel
        {
            // Returns null when there is no model. A model of another type throws
            // InvalidCastException.
            get { return Model != null ? (T)Model : null; }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Sealed so subclasses handle changes only through OnPopUpWindowModelChanged, which
        /// receives the model already cast to T.
        /// </summary>
        sealed protected override void OnModelChanged(Observable model)
        {
            OnPopUpWindowModelChanged(PopUpWindowModel);
        }

        sealed protected override void OnApplyModel(Observable model)
        {
            base.OnApplyModel(model);
            // A cast, not an 'as' conversion, so a null model is passed on as null and a model of
            // the wrong type throws.
            OnPopUpWindowModelApplied((T)model);
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Calls when model of window is changed (not applied)
        /// </summary>
        /// <param name="model">Changed model</param>
        abstract protected void OnPopUpWindowModelChanged(T model);

        /// <summary>
        /// Calls when model is applied
        /// </summary>
        /// <param name="model">applied model</param>
        virtual protected void OnPopUpWindowModelApplied(T model)
        {

        }

        #endregion

        #region PopUpWindowController Class Members
        override protected void CloseAndDisable()
        {
            base.CloseAndDisable();
            // Cleared after the base raises Closed, so Closed handlers can still read the model.
            Model = null;
        }
        #endregion
    }
}
