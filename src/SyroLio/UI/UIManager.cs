using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace SyroLio.UI
{
    /// <summary>
    /// Loads the scenes, each made and run by its scene controller, and blocks input while asked.
    /// </summary>
    public static class UIManager
    {
        #region Constants
        private const int kBlockerSortingOrder = short.MaxValue;
        #endregion

        #region Fields
        private static readonly List<UIManagerHandler> _handlers = new List<UIManagerHandler>();
        private static GameObject _blocker;
        #endregion

        #region Properties
        public static UISceneController CurrentSceneController { get; private set; }
        #endregion

        #region Public Methods
        public static void AddHandler(UIManagerHandler handler)
        {
            if (!_handlers.Contains(handler))
                _handlers.Add(handler);
        }

        /// <summary>
        /// Replaces the current scene with a new object carrying a controller of the given type,
        /// which starts with the strategy the handlers' factories give it. Objects outside the
        /// previous scene controller's hierarchy stay.
        /// </summary>
        public static void Load(Type sceneControllerType)
        {
            if (CurrentSceneController != null)
                Object.Destroy(CurrentSceneController.gameObject);

            var controller = (UISceneController)new GameObject(sceneControllerType.Name).AddComponent(sceneControllerType);
            controller.SetStrategy(CreateStrategy(controller));
            CurrentSceneController = controller;
        }

        /// <summary>
        /// Shows a full-screen element over all canvases that takes every touch.
        /// </summary>
        public static void ShowBlocker()
        {
            if (_blocker == null)
            {
                _blocker = new GameObject("UIBlocker");
                Object.DontDestroyOnLoad(_blocker);
                _blocker.AddComponent<Canvas>().sortingOrder = kBlockerSortingOrder;

                var image = _blocker.AddComponent<Image>();
                image.color = new Color(0f, 0f, 0f, 0f);
                image.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
            }

            _blocker.SetActive(true);
        }

        public static void HideBlocker()
        {
            if (_blocker != null)
                _blocker.SetActive(false);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The handler added last is asked first; the first strategy given is used. Handlers
        /// destroyed since they were added are dropped.
        /// </summary>
        private static UIControllerStrategy CreateStrategy(UIController controller)
        {
            for (int i = _handlers.Count - 1; i >= 0; i--)
            {
                var handler = _handlers[i];
                if (handler is Object && (Object)handler == null)
                {
                    _handlers.RemoveAt(i);
                    continue;
                }

                var factory = handler.GetStrategyFactory();
                var strategy = factory != null ? factory.CreateStrategy(controller) : null;
                if (strategy != null)
                    return strategy;
            }

            return null;
        }
        #endregion
    }
}
