/*
 * Opens pop-up windows by type and tracks them until they close. Every create method ends in
 * CreateWindow, which parents a new object with its own canvas under this controller's canvas,
 * registers it, then runs its Init. A window's Closed event brings it back to OnWindowClosed,
 * which unregisters it, notifies its container and listeners, and destroys it. Init must run
 * before any window is created, since it adds the parent canvas.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI.Components
{
    /// <summary>
    /// Opens each window as a new object with its own canvas under the pop-up canvas, and keeps
    /// the open ones in ActiveWindows, top-most last.
    /// </summary>
    public sealed class PopUpController : MonoSingleton<PopUpController>
    {
        #region Fields
        /// <summary>
        /// Holds the same containers as _containers but keeps their stacking order.
        /// </summary>
        private readonly List<PopUpWindowContainer> _activeWindows = new List<PopUpWindowContainer>();
        /// <summary>
        /// Lets OnWindowClosed find a window's container from the window alone.
        /// </summary>
        private readonly Dictionary<PopUpWindowController, PopUpWindowContainer> _containers =
            new Dictionary<PopUpWindowController, PopUpWindowContainer>();
        private Canvas _canvas;
        #endregion

        #region Public Events
        public event Action<PopUpWindowController> PopUpShown;
        public event Action<PopUpWindowController> PopUpClosed;
        #endregion

        #region Public Properties
        /// <summary>
        /// Open windows, top-most last. A window leaves the list once it has closed, or at once
        /// when CloseAllWindows starts closing it.
        /// </summary>
        public List<PopUpWindowContainer> ActiveWindows
        {
            get { return _activeWindows; }
        }
        #endregion

        #region Public Methods
        public PopUpWindowContainer CreatePopUp<T>(params object[] args) where T : PopUpWindowController
        {
            return CreateWindow<T>(null, args);
        }

        public PopUpWindowContainer CreatePopUpWithModel<T>(Observable model, params object[] args)
            where T : PopUpWindowController
        {
            return CreateWindow<T>(model, args);
        }

        /// <summary>
        /// The overlay methods do exactly what CreatePopUp and CreatePopUpWithModel do.
        /// </summary>
        public PopUpWindowContainer CreateOverlayWindow<T>(params object[] args) where T : PopUpWindowController
        {
            return CreateWindow<T>(null, args);
        }

        public PopUpWindowContainer CreateOverlayWindowWithModel<T>(Observable model, params object[] args)
            where T : PopUpWindowController
        {
            return CreateWindow<T>(model, args);
        }

        public bool AnyActiveWindows()
        {
            return _activeWindows.Count > 0;
        }

        public void CloseAllWindows()
        {
            // Closing a window can reach OnWindowClosed, which removes it from _activeWindows.
            // Looping over a copy keeps the loop off the list being changed. Because the list is
            // cleared first, those removals find nothing, while _containers is still cleaned one
            // window at a time.
            var windows = _activeWindows.ToArray();
            _activeWindows.Clear();

            foreach (var window in windows)
            {
                window.PopUp.Close();
            }
        }
        #endregion

        #region MonoSingleton Class Members
        protected override void Init()
        {
            base.Init();
            _canvas = gameObject.AddComponent<Canvas>();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The window gets its model before Init(args), so OnPopUpStart sees both. Its creator
        /// canvas is the top-most window's, or the scene's when no window is open.
        /// </summary>
        private PopUpWindowContainer CreateWindow<T>(Observable model, object[] args) where T : PopUpWindowController
        {
            var windowObject = new GameObject(typeof(T).Name);
            // Passing false to SetParent keeps the new object's local layout instead of its world
            // position.
            windowObject.transform.SetParent(_canvas.transform, false);
            var windowCanvas = windowObject.AddComponent<Canvas>();
            var window = windowObject.AddComponent<T>();

            // The creator canvas is read before this window joins _activeWindows, so it is the
            // previous top window's canvas, not this window's own.
            window.SetCanvases(GetCreatorCanvas(), windowCanvas);
            if (model != null)
                window.Model = model;

            var container = new PopUpWindowContainer(window);
            // Registration and the Closed subscription come before Init, so a window that closes
            // during Init is still cleaned up.
            _activeWindows.Add(container);
            _containers.Add(window, container);
            window.Closed += OnWindowClosed;

            window.Init(args);
            // Listeners hear of the window only after its Init has run.
            PopUpShown.SafeInvoke(window);
            return container;
        }

        private Canvas GetCreatorCanvas()
        {
            if (_activeWindows.Count > 0)
                return _activeWindows[_activeWindows.Count - 1].PopUp.ThisCanvas;

            var sceneController = UIManager.CurrentSceneController;
            // Returns null when no scene controller is current.
            return sceneController != null ? sceneController.GetComponentInChildren<Canvas>() : null;
        }

        private void OnWindowClosed(PopUpWindowController window)
        {
            // Unsubscribing first means a second Closed from the same window never reaches the
            // dictionary lookup below.
            window.Closed -= OnWindowClosed;

            var container = _containers[window];
            _containers.Remove(window);
            _activeWindows.Remove(container);

            container.OnPopUpClosed(window);
            PopUpClosed.SafeInvoke(window);
            // The object is destroyed only after the container and listeners have seen the window.
            Destroy(window.gameObject);
        }
        #endregion
    }
}
