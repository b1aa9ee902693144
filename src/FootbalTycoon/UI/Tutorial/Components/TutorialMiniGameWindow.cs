using System;
using System.Collections.Generic;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// Base of the tutorial mini-games: the pitch with ball and net, the coach's bubble that
    /// explains each round, and OnFinished_Event once the game has run its _maxSteps goals. The
    /// back button does nothing, so the game is only left by finishing it.
    /// </summary>
    public class TutorialMiniGameWindow : PopUpWindowController
    {
        public event Action<TutorialMiniGameWindow> OnFinished_Event;

        [SerializeField]
        protected GameObject _playerPrefab;

        [SerializeField]
        protected RectTransform _field;
        [SerializeField]
        protected Transform _holder;

        [SerializeField]
        protected BallMiniGameComponent _ball;
        [SerializeField]
        protected Animator _net;

        /// <summary>
        /// The coach's bubble, moved between the bottom and the centre of the window.
        /// </summary>
        [SerializeField]
        protected RectTransform Tutorial;
        [SerializeField]
        protected TextMeshProUGUI TutorialText;

        [SerializeField]
        protected Vector2 _tutorBotPosition = new Vector2(0f, -700f);
        [SerializeField]
        protected Vector2 _tutorCenterPosition = Vector2.zero;

        protected List<Transform> _layerObjects = new List<Transform>();

        protected Color _playerColor;

        protected int _maxSteps;

        public bool IsGoal { get; protected set; }

        /// <summary>
        /// Goals scored so far; each one moves the game to its next lesson.
        /// </summary>
        public int GoalCount { get; protected set; }

        protected RectTransform _cameraAnchor;

        protected RectTransform CachedRectTransform;

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            CachedRectTransform = GetComponent<RectTransform>();

            _playerColor = new Color(0.988f, 0.309f, 0.031f);
            GoalCount = 0;
            IsGoal = false;

            _layerObjects.Add(_ball.transform);
            _layerObjects.Add(_net.transform);

            _cameraAnchor = _ball.GetComponent<RectTransform>();
        }

        protected override void OnAndroidBackButtonDown() { }

        protected virtual void SetFieldPosition(Vector2 newPos)
        {
            // The field may shift half its extra width each way, and vertically only down from 0,
            // so the view never shows past its edges.
            float x = Mathf.Clamp(newPos.x, -(_field.rect.width - CachedRectTransform.rect.width) / 2f, (_field.rect.width - CachedRectTransform.rect.width) / 2f);
            float y = Mathf.Clamp(newPos.y, -(_field.rect.height - CachedRectTransform.rect.height), 0);
            _field.anchoredPosition = new Vector2(x, y);
        }

        protected void FinishMiniGame()
        {
            Debug.Log("Finish");
            ActionUtils.SafeInvoke(OnFinished_Event, this);
        }
    }
}
