/*
 * Drives the shared flow of the timed tap mini games shown as a pop-up. OnPopUpStart shows the
 * ready tutorial and, after half a second, arms the ready button; pressing it runs a three-second
 * countdown and then OnCounterFinished. From there NextIteration and OnIteration loop: each step
 * opens a tap window near its end and schedules the next NextIteration. That call fails the game
 * if the player was not in time, succeeds once _maxSteps is reached and otherwise runs another
 * step. Subclasses place players, set _maxSteps and override the step, fail and click hooks; both
 * endings call FinishMiniGame after 2.5 seconds.
 */
using FootbalTycoon.UI.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using LinqTools;
using UnityEngine;
using UnityEngine.UI;
using SyroLio.Core;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using UI;
using UI.Game.Components.Windows.TourSessionResultsWindow;
using DG.Tweening;
using TMPro;
using FootbalTycoon.Enums.GeneratedEnums;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeMiniGameWindow
{
    public class PracticeMiniGameWindowController : PopUpWindowController
    {
        public event Action<PracticeMiniGameWindowController> OnFinished_Event;

        [SerializeField]
        protected GameObject _playerPrefab;

        [SerializeField]
        protected RectTransform _field;
        [SerializeField]
        protected Transform _holder;

        [SerializeField]
        protected GameObject _tapNow;

        [SerializeField]
        protected GameObject _readyTutorial;
        [SerializeField]
        protected GameObject _readyInput;
        [SerializeField]
        protected Image _readyCounter;
        [SerializeField]
        protected Sprite[] _counterSprites;

        [SerializeField]
        protected ExtendedButton MainClickerBtn;
        [SerializeField]
        protected ExtendedButton ReadyBtn;

        [SerializeField]
        protected BallMiniGameComponent _ball;
        [SerializeField]
        protected Animator _net;

        [SerializeField]
        private TextMeshProUGUI _loseText;

        /// <summary>
        /// Length of one step in seconds; the step timer uses it and the pass drill's ball flight
        /// matches it.
        /// </summary>
        protected float _duration = 1.5f;
        /// <summary>
        /// Objects whose draw order Update re-sorts every frame by height on the field; subclasses
        /// add their players here.
        /// </summary>
        protected List<Transform> _layerObjects = new List<Transform>();

        protected Color _playerColor;

        /// <summary>
        /// Whether the player has clicked during the current step and whether that click fell
        /// inside the tap window; NextIteration reads both.
        /// </summary>
        protected bool _isPlayerClicked = true; 
        protected bool _isPlayerInTime = true;

        private bool _isTap = false;
        /// <summary>
        /// Setting this also shows or hides the tap-now indicator, so the prompt follows the flag.
        /// </summary>
        protected bool IsTap
        {
            get
            {
                return _isTap;
            }
            set
            {
                _isTap = value;
                _tapNow.SetActive(value);
            }
        }

        protected int _maxSteps;
        protected int _currentStep;

        public bool IsGoal { get; protected set; }

        /// <summary>
        /// Update scrolls the field toward this transform each frame; while it is null the field
        /// stays put.
        /// </summary>
        protected RectTransform _cameraAnchor;

        protected RectTransform CachedRectTransform;
        /// <summary>
        /// Pending tap-window and step timers of the running step; NextIteration kills both so a
        /// step ended early by a click leaves no stale timer.
        /// </summary>
        protected Tween tapTween;
        protected Tween stepTween;
        protected override void OnPopUpStart(object[] args)
        {
            
            base.OnPopUpStart(args);

            CachedRectTransform = GetComponent<RectTransform>();

            _readyTutorial.SetActive(true);
            _readyInput.gameObject.SetActive(true);
            _readyCounter.gameObject.SetActive(false);
            _loseText.gameObject.SetActive(false);
            _playerColor = new Color(0.988f, 0.309f, 0.031f);
            _currentStep = 0;
            IsGoal = false;
            IsTap = false;

            _layerObjects.Add(_ball.transform);
            _layerObjects.Add(_net.transform);

            _cameraAnchor = _ball.GetComponent<RectTransform>();

            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x, CachedRectTransform.rect.height / 2 - _ball.transform.localPosition.y));

            // The ready button is only armed after this half-second delay.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.ShootToScore);
                ReadyBtn.PointerDown.AddListener(OnReadyClickerBtnClicked_Handler);
            }, false).Play();

            // Listening from the start means a click before the countdown ends finds IsTap false
            // and fails the game as too fast.
            MainClickerBtn.PointerDown.AddListener(OnMainBtnClicked_Handler);
        }
        /// <summary>
        /// Empty override: the back button does nothing while the mini game is open.
        /// </summary>
        protected override void OnAndroidBackButtonDown() { }
        private void Update()
        {
            // Higher y sorts first and gets the lower sibling index, so objects further down the
            // field draw on top; a ball 8 units above a player at y 237 is drawn behind that
            // player.
            var sorted = _layerObjects.OrderByDescending(x => x.localPosition.y);

            foreach (var item in sorted)
            {
                item.SetSiblingIndex(sorted.IndexOf(item));
            }

            if (_cameraAnchor != null)
                SetFieldPosition(Vector2.Lerp(_field.anchoredPosition, new Vector2(-_cameraAnchor.anchoredPosition.x, CachedRectTransform.rect.height / 2 - _cameraAnchor.anchoredPosition.y), 0.15f));
        }
        protected virtual void SetFieldPosition(Vector2 newPos)
        {
            // Clamps keep the window inside the field: for a field 200 units wider than the window
            // x stays within -100 to 100, and y runs from minus the height difference up to 0.
            float x = Mathf.Clamp(newPos.x, -(_field.rect.width - CachedRectTransform.rect.width) / 2f, (_field.rect.width - CachedRectTransform.rect.width) / 2f);
            float y = Mathf.Clamp(newPos.y, -(_field.rect.height - CachedRectTransform.rect.height), 0);
            _field.anchoredPosition = new Vector2(x, y);
        }
        protected virtual void OnMainBtnClicked_Handler()
        {
            // Only a first click while the tap window is open counts as in time; any other click,
            // including a repeat, marks the step as failed too early.
            if (IsTap && _isPlayerClicked == false)
            {
                IsTap = false;
                _isPlayerClicked = true;
                _isPlayerInTime = true;
                Debug.Log(_currentStep);
                NextIteration();
            }
            else
            {
                _isPlayerClicked = true;
                _isPlayerInTime = false;
                NextIteration();
            }
        } 
        private void OnReadyClickerBtnClicked_Handler()
        {
            // Removing the listeners makes the ready button work once.
            ReadyBtn.PointerDown.RemoveAllListeners();
            StartCoroutine(ReadyCounter());
        }
        protected virtual IEnumerator ReadyCounter()
        {
            _readyInput.gameObject.SetActive(false);
            _readyCounter.gameObject.SetActive(true);
            // Counts 3, 2, 1 and shows sprite i - 1 for one second each, so _counterSprites needs
            // at least three entries.
            for (int i = 3; i > 0; i--)
            {
                _readyCounter.sprite = _counterSprites[i - 1];
                yield return new WaitForSeconds(1);
            }

            _readyTutorial.SetActive(false);
            _readyCounter.gameObject.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundEffect.Whistle);

            OnCounterFinished();
        }
        protected virtual void OnCounterFinished()
        {
            NextIteration();
        }
        protected virtual void NextIteration()
        {
            // Kill(false) drops the timers without completing them, so their callbacks cannot fire
            // after this step has been judged.
            if (tapTween != null)
                tapTween.Kill(false);
            if (stepTween != null)
                stepTween.Kill(false);

            if (_isPlayerInTime == false)
            {
                _loseText.gameObject.SetActive(true);
                // No click at all shows the slow message; a click outside the window shows the
                // fast one.
                if (_isPlayerClicked == false)
                {
                    _loseText.text = AppConfig.Texts.MatchWindow.DynamicGoalSlow;
                }
                else
                    _loseText.text = AppConfig.Texts.MatchWindow.DynamicGoalFast;

                OnFailInTime();
            }
            else
            {
                // The first call after the countdown reaches this branch because both flags start
                // true; after that only an in-time click sets _isPlayerInTime.
                if (_currentStep >= _maxSteps)
                {
                    OnSuccessMiniGame();
                }
                else
                {
                    OnIteration();
                }
            }
            
        }

        protected virtual void OnFailInTime()
        {
            IsGoal = false;
            IsTap = false;

            // Removing the click listeners stops clicks from calling NextIteration again during
            // the 2.5 s wait before FinishMiniGame.
            MainClickerBtn.PointerDown.RemoveAllListeners();

            DOVirtual.DelayedCall(2.5f, FinishMiniGame, false).Play();
        }

        protected virtual void OnSuccessMiniGame()
        {
            IsGoal = true;

            SoundManager.Instance.PlayEffect(SoundEffect.TrainingFinish);

            MainClickerBtn.PointerDown.RemoveAllListeners();

            DOVirtual.DelayedCall(2.5f, FinishMiniGame, false).Play();
        }

        protected virtual void OnIteration()
        {
            // The tap window opens a random TrainingClickTime before the step ends: with 0.4
            // drawn, IsTap turns on at 1.1 s and the step timer judges at 1.5 s.
            tapTween = DOVirtual.DelayedCall(_duration - MathUtil.random(AppConfig.Practice.TrainingClickTime.Min, AppConfig.Practice.TrainingClickTime.Max), () =>
            {
                IsTap = true;
            }, false).Play();
            stepTween = DOVirtual.DelayedCall(_duration, NextIteration, false).Play();
            // Flags are cleared for the new step, so a step with no click is judged slow.
            _isPlayerClicked = false;
            _isPlayerInTime = false;

            _currentStep++;
        }

        protected virtual void KickBallAway(PlayerMiniGameComponent player)
        {
            var force = 500;
            player.PlayAnimation(PlayerAnimations.Kick, player.CurrentDirection);

            // The kick direction is the direction enum's integer value times 45 degrees, so a
            // value of 2 sends the ball 500 units along +y.
            float x = force * Mathf.Cos((int)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            float y = force * Mathf.Sin((int)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            var newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + x, _ball.RectTransform.anchoredPosition.y + y);

            var seq = DOTween.Sequence();
            // After 0.2 s, once the kick animation is under way, the ball flies to the target with
            // a bounce, and its animation is stopped two seconds later.
            seq.AppendInterval(0.2f).AppendCallback(() =>
            {
                player.StopMovement();
                player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                _ball.MoveTo(newPos, 1.5f);
                player.StopMovement();

                SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                _ball.MoveToBounce(newPos, 2, 50, 2, Ease.OutQuad);
                DOVirtual.DelayedCall(2, () =>
                {
                    _ball.StopAnimation();
                },true);
            }).Play();
        }

        protected void FinishMiniGame()
        {
            Debug.Log("Finish");
            // Listeners can read IsGoal to learn whether the drill succeeded.
            ActionUtils.SafeInvoke(OnFinished_Event, this);
        }
    }
}
