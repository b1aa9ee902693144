/*
 * Runs a timed passing mini-game on a scrolling pitch. Each team has _playerCount players, the
 * user taps once per pass inside a short random window, and the game ends in either a goal (with a
 * celebration and an optional replay) or a lost ball. OnPopUpStart builds the scene, and the Ready
 * button starts a three-second countdown coroutine. From then on NextIteration drives each step
 * through DOTween delayed calls, which it kills and reschedules each time; the tap handler and the
 * step timeout both route back into it, and the _isPlayerClicked and _isPlayerInTime flags tell it
 * which outcome occurred. CalculateMoveTo and NewRunPosition plan the runs into _movementMap,
 * Update keeps draw order and the camera, and FinishMiniGame raises OnFinished_Event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.Commands;
using FootbalTycoon.Enums;
using FootbalTycoon.Helpers.Extensions;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using LinqTools;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ExtendedButton = FootbalTycoon.UI.Components.ExtendedButton;

namespace FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow
{
    /// <summary>
    /// Popup window for the passing mini-game. Its state is built in OnPopUpStart and advanced by
    /// timers until FinishMiniGame raises the finish event.
    /// </summary>
    public class DynamicMiniGameWindowController : PopUpWindowController
    {
        /// <summary>
        /// Raised by FinishMiniGame with this window: 2.5 s after a failure, 8 s after a goal, or
        /// at the end of a replay.
        /// </summary>
        public event Action<DynamicMiniGameWindowController> OnFinished_Event;

        [SerializeField]
        private GameObject _playerPrefab;

        [SerializeField]
        private RectTransform _field;

        [SerializeField]
        private Image _fieldImg;

        [SerializeField]
        private GameObject _tapNow;

        [SerializeField]
        private GameObject _readyTutorial;

        [SerializeField]
        private GameObject _readyInput;

        [SerializeField]
        private Image _readyCounter;

        [SerializeField]
        private Sprite[] _counterSprites;

        [SerializeField]
        private Sprite[] _fieldSprites;

        [SerializeField]
        protected ExtendedButton MainClickerBtn;

        [SerializeField]
        protected ExtendedButton ReadyBtn;

        [SerializeField]
        protected ExtendedButton ReplayBtn;

        [SerializeField]
        private GameObject ReplayIcon;

        [SerializeField]
        private PlayerMiniGameComponent _goalkeeper;

        [SerializeField]
        private BallMiniGameComponent _ball;

        [SerializeField]
        private Animator _net;

        [SerializeField]
        private Animator _goalSign;

        [SerializeField]
        private Animator _flashes;

        [SerializeField]
        private Animator _transitionAnimation;

        [SerializeField]
        private TextMeshProUGUI _loseText;

        /// <summary>
        /// Pitch bounds in the field's local space that clamp every run. _botBorder is never
        /// assigned, so it keeps the float default 0 and the usable height is 910.
        /// </summary>
        private float _leftBorder = -465;
        private float _rightBorder = 465;
        private float _topBorder = 910;

        private float _goalkeeperLeft = -74;

        private float _goalkeeperRight = 74;
        /// <summary>
        /// Fixed y of the goalkeeper, applied in OnPopUpStart.
        /// </summary>
        private float _goalkeeperY = 912;
        /// <summary>
        /// Gap between ball and carrier: the ball starts this far above the first teammate and is
        /// aimed this far from each run target.
        /// </summary>
        private float _ballDistance = 10;


        /// <summary>
        /// Backing field of IsTap; it is true only while the tap window of the current step is
        /// open.
        /// </summary>
        private bool _isTap = false;

        /// <summary>
        /// Index of the teammate carrying the ball in the current step. It is incremented at the
        /// end of each pass step, so after the last pass it equals _playerCount.
        /// </summary>
        private int _currentStep;

        private float _botBorder;

        /// <summary>
        /// Seconds per pass step; each step is split into two runs of _duration / 2.
        /// </summary>
        private float _duration = 3f;

        /// <summary>
        /// Distance a player covers in _duration at the configured speed; each half-step run uses
        /// half of it.
        /// </summary>
        private float _playerDistanceRun;

        /// <summary>
        /// Net target x for each shot lane, indexed by positionIndex + 2, so lane -2 maps to 60 and
        /// lane 2 to -60.
        /// </summary>
        private float[] _netPositionsX =
        {
            60f, 30f, 0f, -30f, -60f
        };

        /// <summary>
        /// Net y the ball flies to. It lies above _topBorder, so the ball afterwards drifts back
        /// down to y 910.
        /// </summary>
        private float _netPositionY = 974f;
        /// <summary>
        /// RectTransform the camera follows in Update. It is switched between the ball, the
        /// tackler, the passer and the scorer.
        /// </summary>
        private RectTransform _cameraAnchor;
        private int _playerCount;

        /// <summary>
        /// Circle celebration waypoints. The first and last points match, so the loop closes
        /// whichever way it is walked.
        /// </summary>
        private Vector2[] CelebrationPositionsCircle =
        {
            new Vector2(0f, 640f),
            new Vector2(-200f, 550f),
            new Vector2(-290f, 350f),
            new Vector2(-200f, 150f),
            new Vector2(0f, 60f),
            new Vector2(200f, 150f),
            new Vector2(290f, 350f),
            new Vector2(200f, 550f),
            new Vector2(0f, 640f)
        };

        /// <summary>
        /// Square celebration waypoints, also starting and ending on the same point.
        /// </summary>
        private Vector2[] CelebrationPositionsSquare =
        {
            new Vector2(0f, 630f),
            new Vector2(-290f, 630f),
            new Vector2(-290f, 150f),
            new Vector2(290f, 150f),
            new Vector2(290f, 630f),
            new Vector2(0f, 630f)
        };

        /// <summary>
        /// Transforms that Update re-sorts by y every frame to set the draw order.
        /// </summary>
        private List<Transform> _layerObjects = new List<Transform>();


        public bool IsGoal { get; private set; }

        /// <summary>
        /// Setting this also shows or hides the tap prompt, so the prompt is visible exactly while
        /// the tap window is open.
        /// </summary>
        private bool IsTap
        {
            get => _isTap;
            set
            {
                _isTap = value;

                _tapNow.SetActive(value);
            }
        }

        private FootbalTycoon.UI.Components.PopUpWindowController _animationWindow;
        private RectTransform CachedRectTransform;

        /// <summary>
        /// Teammates in spawn order; the list index is also the pass order and the lane index.
        /// </summary>
        private List<PlayerMiniGameComponent> _playerPlayers = new List<PlayerMiniGameComponent>();
        private List<PlayerMiniGameComponent> _oponentPlayers = new List<PlayerMiniGameComponent>();

        /// <summary>
        /// Planned run target for every player in the current half-step, filled by CalculateMoveTo.
        /// </summary>
        private Dictionary<PlayerMiniGameComponent, Vector2> _movementMap = new Dictionary<PlayerMiniGameComponent, Vector2>()
            ;

        /// <summary>
        /// stepTween ends a step, tapTween opens the tap window and runTween starts the second-half
        /// run. NextIteration kills all three before doing anything else.
        /// </summary>
        private Tween stepTween;
        private Tween tapTween;
        private Tween runTween;
        /// <summary>
        /// These two flags tell NextIteration how the last step ended: clicked and in time is a
        /// good pass, clicked but not in time is an early tap, and neither is a timeout. Both start
        /// true, so the first call from the countdown counts as a good start.
        /// </summary>
        private bool _isPlayerClicked = true;
        private bool _isPlayerInTime = true;
        /// <summary>
        /// Opponent chosen in the last second-half plan to mark the carrier. It may tackle at the
        /// next step, and it tackles on a timeout and on a goal.
        /// </summary>
        private PlayerMiniGameComponent selectedOponent;
        /// <summary>
        /// Random choices for the shot, kept so the replay repeats them.
        /// </summary>
        private int _randPlayer;
        private int _randAnimation;
        private int _randCelebration;
        private int _randGoalkeeperUpset;

        /// <summary>
        /// Replay snapshots: start positions and first-half targets are taken when the last pass
        /// step begins, and end positions when the goal is scored.
        /// </summary>
        private Dictionary<PlayerMiniGameComponent, Vector2> _replayStartPositions = new Dictionary<PlayerMiniGameComponent, Vector2>();
        private Dictionary<PlayerMiniGameComponent, Vector2> _replayMovePositions = new Dictionary<PlayerMiniGameComponent, Vector2>();
        private Dictionary<PlayerMiniGameComponent, Vector2> _replayEndPositions = new Dictionary<PlayerMiniGameComponent, Vector2>();
        /// <summary>
        /// Pending 8 s finish after a goal; the replay kills it so that only its own timer ends the
        /// game.
        /// </summary>
        private Tween EndTween;
        /// <summary>
        /// Command started by the replay and finished in FinishMiniGame.
        /// </summary>
        private VHSCommand VHSCommand;

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            CachedRectTransform = GetComponent<RectTransform>();

            // Arguments are read by position: 0 is the field sprite index, 1 the team colour and 2
            // the opponent colour. A wrong type throws on unboxing.
            _fieldImg.sprite = _fieldSprites[(int) args[0]];

            Color primaryColor = (Color) args[1];
            Color secondaryColor = (Color) args[2];

            // Both teams use this count, so every opponent can be paired with a distinct teammate
            // in CalculateMoveTo.
            _playerCount = MathUtil.random((int) AppConfig.Match.DynamicGoalMiniGamePlayers.Min,
                (int) AppConfig.Match.DynamicGoalMiniGamePlayers.Max);

            _readyTutorial.SetActive(true);
            _readyInput.gameObject.SetActive(true);
            _readyCounter.gameObject.SetActive(false);
            _loseText.gameObject.SetActive(false);
            ReplayBtn.gameObject.SetActive(false);
            ReplayIcon.SetActive(false);

            _currentStep = 0;

            // For example, a speed of 100 gives a run distance of 300, so each half-step run
            // covers 150.
            _playerDistanceRun = AppConfig.Match.DynamicGoalPlayerSpeed * _duration;

            IsGoal = false;
            IsTap = false;

            _goalkeeper.transform.localPosition = new Vector2(0, _goalkeeperY);

            // The ball, net and goalkeeper join the draw-order sort; each spawned player is added
            // below.
            _layerObjects.Add(_ball.transform);
            _layerObjects.Add(_net.transform);
            _layerObjects.Add(_goalkeeper.transform);

            // Teammates spawn across the full width and in the bottom quarter, y from 0 to 227.5
            // while _botBorder is 0.
            for (int i = 0; i < _playerCount; i++)
            {
                GameObject playerObj = Instantiate(_playerPrefab);
                PlayerMiniGameComponent player = playerObj.GetComponent<PlayerMiniGameComponent>();
                // The parent setter keeps the world position, so scale and local position are set
                // afterwards to make them relative to _field.
                playerObj.transform.parent = _field;
                playerObj.transform.localScale = Vector2.one;
                Vector2 randPos = new Vector2(MathUtil.random(_leftBorder, _rightBorder),
                    MathUtil.random(_botBorder, (_topBorder - _botBorder) / 4));
                playerObj.transform.localPosition = randPos;
                _playerPlayers.Add(player);
                player.Init(primaryColor);
                _layerObjects.Add(playerObj.transform);
            }

            // Opponents spawn between half and three quarters of the height, y from 455 to 682.5.
            for (int i = 0; i < _playerCount; i++)
            {
                GameObject playerObj = Instantiate(_playerPrefab);
                PlayerMiniGameComponent player = playerObj.GetComponent<PlayerMiniGameComponent>();
                playerObj.transform.parent = _field;
                playerObj.transform.localScale = Vector2.one;
                Vector2 randPos = new Vector2(MathUtil.random(_leftBorder, _rightBorder),
                    MathUtil.random((_topBorder - _botBorder) / 2, (_topBorder - _botBorder) * 3 / 4));
                playerObj.transform.localPosition = randPos;
                _oponentPlayers.Add(player);
                player.Init(secondaryColor);
                _layerObjects.Add(playerObj.transform);
            }

            _cameraAnchor = _ball.GetComponent<RectTransform>();

            // The ball goes 10 units above teammate 0, who carries it in step 0.
            _ball.transform.localPosition = new Vector2(_playerPlayers[0].RectTransform.anchoredPosition.x,
                _playerPlayers[0].RectTransform.anchoredPosition.y + _ballDistance);
            
            // The field is snapped at once, without the lerp Update uses, so that the ball starts
            // centred: x = -ball.x, y = half the view height - ball.y, both clamped.
            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x,
                CachedRectTransform.rect.height / 2 - _ball.transform.localPosition.y));


            // The Ready button is armed only after 0.5 s, but the main button is armed at once.
            // Pressing it before the countdown ends counts as an early tap, which stops the
            // countdown and ends the game.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.ShootToScore);
                ReadyBtn.PointerDown.AddListener(OnReadyClickerBtnClicked_Handler);
            }).Play();

            MainClickerBtn.PointerDown.AddListener(OnMainBtnClicked_Handler);
        }


        /// <summary>
        /// Empty override, so the Android back button does nothing in this window.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
            
        }

        /// <summary>
        /// Plans one half-step for everyone. Each teammate gets a target from NewRunPosition. Each
        /// opponent, in list order, then claims the nearest unclaimed teammate by planned target:
        /// it copies the carrier's target when isIntercepting is true and the claimed teammate is
        /// the carrier at index step, and otherwise it heads for a jittered point near the claimed
        /// teammate. Both lists hold _playerCount players and each claimed teammate is removed, so
        /// every teammate is marked exactly once. With isIntercepting true, the carrier's marker
        /// therefore always becomes selectedOponent.
        /// </summary>
        private void CalculateMoveTo(int step, bool isIntercepting)
        {
            List<PlayerMiniGameComponent> availablePlayers = _playerPlayers.ToList();

            foreach (PlayerMiniGameComponent player in _playerPlayers)
            {
                _movementMap[player] = NewRunPosition(player);
            }

            for (int i = 0; i < _oponentPlayers.Count; i++)
            {
                // The fold keeps x1 on a tie, so the earliest teammate in the list wins when
                // distances are equal.
                PlayerMiniGameComponent closePlayer = availablePlayers
                    .Aggregate((x1,
                        x2) => x1 != null &&
                               Vector2.Distance(_movementMap[x1], _oponentPlayers[i].RectTransform.anchoredPosition) <=
                               Vector2.Distance(_movementMap[x2], _oponentPlayers[i].RectTransform.anchoredPosition)
                        ? x1
                        : x2);

                if (_playerPlayers.IndexOf(closePlayer) == step && isIntercepting != false)
                {
                    _movementMap[_oponentPlayers[i]] = _movementMap[closePlayer];
                    selectedOponent = _oponentPlayers[i];
                    Debug.Log(_oponentPlayers[i].name);
                }
                else
                {
                    Vector2 oponentPlayerPos = _oponentPlayers[i].RectTransform.anchoredPosition;
                    Vector2 newPosition;
                    // The aim point is offset by 25 to 50 in both x and y, each with a random
                    // sign; for example, a target (100, 400) could give (62, 431).
                    Vector2 aimPosition = new Vector2((_movementMap[closePlayer].x +
                                                      (MathUtil.random(0f, 1f) > 0.5f ? -1 : 1) *
                                                      MathUtil.random(25, 50)),
                        (_movementMap[closePlayer].y + (MathUtil.random(0f, 1f) > 0.5f ? -1 : 1) *
                            MathUtil.random(25, 50)));

                    // An opponent moves at most half the run distance per half-step. With a run of
                    // 300, an aim 200 away is cut to 150 along the same direction, while a nearer
                    // aim is reached exactly.
                    if (Vector2.Distance(oponentPlayerPos, aimPosition) > _playerDistanceRun / 2f)
                    {
                        newPosition = VectorUtils.PointByAngleAndDistance(oponentPlayerPos,
                            VectorUtils.TwoPointsAngle(oponentPlayerPos,
                                aimPosition),
                            _playerDistanceRun / 2f);
                    }
                    else
                    {
                        newPosition = aimPosition;
                    }

                    _movementMap[_oponentPlayers[i]] = newPosition;
                }

                // Removing the claimed teammate keeps the pairing one to one for the remaining
                // opponents.
                availablePlayers.Remove(closePlayer);
            }
        }

        /// <summary>
        /// Picks a random point in the teammate's lane and in the vertical band for _currentStep,
        /// then moves exactly half the run distance from the current position towards it and clamps
        /// the result to the pitch. The distance is fixed, so a point nearer than that is overshot
        /// before clamping.
        /// </summary>
        private Vector2 NewRunPosition(PlayerMiniGameComponent player)
        {
            var index = _playerPlayers.IndexOf(player);

            var currentPosition = player.RectTransform.anchoredPosition;

            // The width of one lane per teammate.
            float laneWidth = (_rightBorder - _leftBorder) / _playerPlayers.Count;

            // For example, with 3 teammates each lane is 310 wide, so index 1 spans -155 to 155.
            float leftBorder = _leftBorder + index * laneWidth;
            float rightBorder = _leftBorder + (index + 1) * laneWidth;

            // The band for step s with n teammates runs from 910*(s+1)/(n+1) to 910*(s+2)/(n+1);
            // for n=3 and s=0 that is 227.5 to 455. The second-half call from NextIteration runs
            // after _currentStep was incremented, so it uses the next band up.
            var newPos = new Vector2(
                MathUtil.random(leftBorder, rightBorder),
                Mathf.Clamp(
                    MathUtil.random((_topBorder - _botBorder) * (_currentStep + 1) / (_playerCount + 1),
                        (_topBorder - _botBorder) * (_currentStep + 2) / (_playerCount + 1)),
                    _botBorder, _topBorder));
            // The step length is always _playerDistanceRun / 2, whatever the distance to newPos.
            var moveToPosition = VectorUtils.PointByAngleAndDistance(currentPosition,
                VectorUtils.TwoPointsAngle(currentPosition,
                    newPos),
                _playerDistanceRun / 2f);
            moveToPosition = new Vector2(Mathf.Clamp(moveToPosition.x, _leftBorder, _rightBorder),
                Mathf.Clamp(moveToPosition.y, _botBorder, _topBorder));
            return moveToPosition;
        }


        private void Update()
        {
            // Objects with higher y get lower sibling indices and so are drawn behind; the
            // goalkeeper at y 912 goes behind a player at y 100. Each item's index is its rank in
            // this ordering.
            var orderObjects = _layerObjects.OrderByDescending(x => x.localPosition.y);
            foreach (var item in orderObjects)
            {
                item.SetSiblingIndex(orderObjects.IndexOf(item));
            }

            // The field moves 15% of the remaining gap each frame towards centring the anchor, so
            // the easing depends on the frame rate.
            if (_cameraAnchor != null)
            {
                SetFieldPosition(Vector2.Lerp(_field.anchoredPosition,
                    new Vector2(-_cameraAnchor.anchoredPosition.x,
                        CachedRectTransform.rect.height / 2 - _cameraAnchor.anchoredPosition.y),
                    0.15f));
            }
        }

        /// <summary>
        /// Clamps the field so the view stays inside it. x stays within plus or minus half the
        /// width surplus; for example, a 1200-wide field in a 1080-wide view allows -60 to 60. y
        /// stays between -(fieldH - viewH) and 0.
        /// </summary>
        private void SetFieldPosition(Vector2 newPos)
        {
            float posX = Mathf.Clamp(newPos.x, -(_field.rect.width - CachedRectTransform.rect.width) / 2,
                (_field.rect.width - CachedRectTransform.rect.width) / 2);
            float posY = Mathf.Clamp(newPos.y, -(_field.rect.height - CachedRectTransform.rect.height),
                0);

            _field.anchoredPosition = new Vector2(posX, posY);
        }

        /// <summary>
        /// Maps a press to one of three outcomes for NextIteration. The first press inside the tap
        /// window is a good pass. A press outside the window, or one after the click was already
        /// counted, is an early tap.
        /// </summary>
        private void OnMainBtnClicked_Handler()
        {
            if (IsTap)
            {
                if (!_isPlayerClicked)
                {
                    IsTap = false;

                    _isPlayerClicked = true;
                    _isPlayerInTime = true;

                    Debug.Log(_currentStep);
                    // _currentStep was already incremented for this step, so _currentStep - 1 is
                    // the teammate who just carried the ball.
                    _playerPlayers[_currentStep - 1]
                        .PlayAnimation(PlayerAnimations.Pass, _playerPlayers[_currentStep - 1].CurrentDirection);

                    NextIteration();
                }
                else
                {
                    _isPlayerClicked = true;
                    _isPlayerInTime = false;
                    NextIteration();
                }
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
            // Removing the listeners stops further presses from restarting the countdown.
            ReadyBtn.PointerDown.RemoveAllListeners();
            StartCoroutine(ReadyCounter());
        }

        /// <summary>
        /// Shows counter sprites 2, 1 and 0 for one second each (i = 3 shows _counterSprites[2]),
        /// so at least three sprites are needed. It then hides the tutorial, whistles and starts
        /// the first step.
        /// </summary>
        private IEnumerator ReadyCounter()
        {
            _readyInput.gameObject.SetActive(false);
            _readyCounter.gameObject.SetActive(true);
            for (int i = 3; i > 0; i--)
            {
                _readyCounter.sprite = _counterSprites[i - 1];
                yield return new WaitForSeconds(1f);
            }

            _readyTutorial.SetActive(false);
            _readyCounter.gameObject.SetActive(false);

            SoundManager.Instance.PlayEffect(SoundEffect.Whistle);

            NextIteration();
        }

        private void NextIteration()
        {
            // Killing the pending timers here keeps a tap and the timeout from both running a
            // step.
            if (tapTween != null)
            {
                tapTween?.Kill();
            }
            
            if (stepTween != null)
            {
                stepTween?.Kill();
            }

            if (runTween != null)
            {
                runTween?.Kill();
            }


            // Failure branch: it closes the tap window, unhooks both buttons, stops the countdown
            // and schedules FinishMiniGame after 2.5 s.
            if (!_isPlayerInTime)
            {
                IsGoal = false;
                IsTap = false;
                MainClickerBtn.PointerDown.RemoveAllListeners();
                ReadyBtn.PointerDown.RemoveAllListeners();
                StopAllCoroutines();
                _readyCounter.gameObject.SetActive(false);
                EndTween = DOVirtual.DelayedCall(2.5f, FinishMiniGame).Play();
                SoundManager.Instance.PlayEffect(SoundEffect.MiniGameFail);
                SoundManager.Instance.PlayEffect(SoundEffect.GoalMissCrowd, 0.5f);
                _loseText.gameObject.SetActive(true);
                // Timeout: the marker tackles, and the ball is sent 500 units along the marker's
                // facing. The angle is the direction value times 45 degrees, so a value of 2 gives
                // 90 degrees and an offset of (0, 500).
                if (!_isPlayerClicked)
                {
                    _loseText.text = AppConfig.Texts.MatchWindow.DynamicGoalSlow;
                    int dist = 500;
                    _cameraAnchor = selectedOponent.RectTransform;
                    SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
                    selectedOponent.PlayAnimation(PlayerAnimations.Tackle, selectedOponent.CurrentDirection);

                    float px = dist * Mathf.Cos((int) selectedOponent.CurrentDirection * 45 * Mathf.Deg2Rad);
                    float py = dist * Mathf.Sin((int) selectedOponent.CurrentDirection * 45 * Mathf.Deg2Rad);
                    var newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + px,
                        _ball.RectTransform.anchoredPosition.y + py);
                    // Both failure branches wait 0.2 s, freeze everyone in idle and then send the
                    // ball away over 1.5 s.
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.2f).AppendCallback(StopAllPlayers).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                        _ball.MoveTo(newPos, 1.5f);
                    }).Play();
                }
                else
                {
                    _loseText.text = AppConfig.Texts.MatchWindow.DynamicGoalFast;
                    int dist = 500;
                    // On an early tap the ball is kicked away by the previous passer (at step 0 the
                    // first player, who has the ball), along that passer's facing direction.
                    var passer = _playerPlayers[Math.Max(_currentStep - 1, 0)];
                    _cameraAnchor = passer.RectTransform;
                    passer.PlayAnimation(PlayerAnimations.Kick, passer.CurrentDirection);

                    float px = dist * Mathf.Cos((int) passer.CurrentDirection * 45 * Mathf.Deg2Rad);
                    float py = dist * Mathf.Sin((int) passer.CurrentDirection * 45 * Mathf.Deg2Rad);
                    var newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + px,
                        _ball.RectTransform.anchoredPosition.y + py);
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.2f).AppendCallback(StopAllPlayers).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                        _ball.MoveTo(newPos, 1.5f);
                    }).Play();
                }
            }
            else
            {
                // Goal branch: reached on a good tap after the last pass step, when _currentStep
                // equals _playerCount.
                if (_currentStep >= _playerCount)
                {
                    IsGoal = true;
                    // Only the main button is unhooked here, so no further tap reaches
                    // NextIteration after the goal.
                    MainClickerBtn.PointerDown.RemoveAllListeners();
                    EndTween = DOVirtual.DelayedCall(8f, FinishMiniGame).Play();
                    foreach (PlayerMiniGameComponent teammate in _playerPlayers)
                    {
                        teammate.StopMovement();
                        teammate.PlayAnimation(PlayerAnimations.Idle, teammate.CurrentDirection);
                        // End positions are stored for the replay. Add would throw on a repeated
                        // key, and this branch runs only once because the main listener is
                        // removed.
                        _replayEndPositions.Add(teammate, teammate.RectTransform.anchoredPosition);
                    }

                    foreach (PlayerMiniGameComponent oponent in _oponentPlayers)
                    {
                        oponent.StopMovement();
                        oponent.PlayAnimation(PlayerAnimations.Idle, oponent.CurrentDirection);
                        _replayEndPositions.Add(oponent, oponent.RectTransform.anchoredPosition);
                    }

                    selectedOponent.PlayAnimation(PlayerAnimations.Tackle, _ball.RectTransform.anchoredPosition);
                    SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
                    // The scorer index is drawn from 0 to _playerCount - 2 and stored for the
                    // replay together with the other random picks.
                    _randPlayer = MathUtil.random(0, _playerCount - 2);
                    Debug.Log(_randPlayer);
                    // The branches below treat 0 as a pass, 1 as a long shot and 2 as a bicycle
                    // kick.
                    _randAnimation = MathUtil.random(0, 2);
                    PlayerMiniGameComponent player = _playerPlayers[_randPlayer];

                    float speed = 500;

                    float animDelay = 0.2f;

                    // The ball goes to the scorer's position for a pass and 40 units above it
                    // otherwise.
                    var destination = _randAnimation == 0
                        ? player.RectTransform.anchoredPosition
                        : new Vector2(player.RectTransform.anchoredPosition.x,
                            player.RectTransform.anchoredPosition.y + 40);

                    // Flight time at 500 units per second; 250 units gives 0.5 s. The animation
                    // length is this time minus the 0.2 s delay.
                    float duration = Vector2.Distance(_ball.RectTransform.anchoredPosition, destination) / speed;

                    // The lane is x divided by 186, truncated toward zero. With x within ±465 it
                    // ranges from -2 to 2: -200 gives -1, 100 gives 0 and 400 gives 2. Lane 0
                    // therefore spans -186 to 186, twice the width of the others.
                    int positionIndex =
                        (int) (player.RectTransform.anchoredPosition.x /
                               ((_rightBorder - _leftBorder) / 5));

                    if (_randAnimation < 2)
                    {
                        PlayerAnimationDirection direction = PlayerAnimationDirection.Bot;

                        // Facing follows the lane: left lanes face TopRight, the centre faces Top
                        // and right lanes face TopLeft.
                        if (positionIndex < 0)
                        {
                            direction = PlayerAnimationDirection.TopRight;
                        }
                        else if (positionIndex == 0)
                        {
                            direction = PlayerAnimationDirection.Top;
                        }
                        else
                        {
                            direction = PlayerAnimationDirection.TopLeft;
                        }

                        player.PlayAnimation(_randAnimation == 0
                                ? PlayerAnimations.Pass
                                : PlayerAnimations.LongShot,
                            direction, duration - animDelay);
                    }
                    else if (_randAnimation == 2)
                    {
                        // For a bicycle kick the facing is the angle from the scorer to the ball,
                        // turned by 180 degrees.
                        PlayerAnimationDirection direction =
                            MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(
                                                              player.RectTransform.anchoredPosition,
                                                              _ball.RectTransform.anchoredPosition) +
                                                          180);

                        player.PlayAnimation(PlayerAnimations.BycicleKick, direction, duration - animDelay);
                    }

                    SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                    // The ball reaches the scorer, then flies to the net point at 500 units per
                    // second, then drifts to y 910 over 3 s and stops animating. A parallel
                    // sequence makes the goalkeeper dive halfway through the net flight and react
                    // on arrival.
                    _ball.MoveToCallback(destination, duration, () =>
                    {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallKick);

                        _flashes.Play("GoalFlash");
                        var netPosition = new Vector2(_netPositionsX[positionIndex + 2], _netPositionY);
                        float netDuration = Vector2.Distance(_ball.RectTransform.anchoredPosition, netPosition) / speed;

                        _ball.MoveToCallback(netPosition, netDuration,
                            () =>
                            {
                                _ball.MoveToCallback(new Vector2(netPosition.x, _topBorder), 3f, () =>
                                {
                                    _ball.StopAnimation();
                                },Ease.Linear);
                            }, Ease.Linear);

                        Sequence sequence = DOTween.Sequence();
                        sequence.AppendInterval(netDuration / 2f)
                            .AppendCallback(() =>
                            {
                                // Lanes 0 and above dive with Dive, negative lanes with DiveLeft.
                                _goalkeeper.PlayAnimation(positionIndex >= 0
                                        ? PlayerAnimations.Dive
                                        : PlayerAnimations.DiveLeft,
                                    PlayerAnimationDirection.Bot);
                            }).AppendInterval(netDuration / 2f)
                            .AppendCallback(() =>
                            {
                                // Range with int bounds excludes the maximum, so this is 0 or 1;
                                // it is stored for the replay.
                                _randGoalkeeperUpset = UnityEngine.Random.Range(0, 2);

                                switch (_randGoalkeeperUpset)
                                {
                                    case 0:
                                        _goalkeeper.PlayAnimation(positionIndex >= 0
                                                ? PlayerAnimations.LieRight
                                                : PlayerAnimations.LieLeft,
                                            0f, true);
                                        break;
                                    case 1:
                                        _goalkeeper.PlayAnimation(positionIndex >= 0
                                                ? PlayerAnimations.UpsetRight
                                                : PlayerAnimations.UpsetLeft,
                                            0f, true);
                                        break;
                                }

                                _cameraAnchor = player.RectTransform;
                                SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                                // The net animation state is named by lane + 2 as text, "0" to
                                // "4".
                                _net.Play((positionIndex + 2).ToString());
                                // The replay is offered only once the ball has hit the net.
                                ReplayBtn.gameObject.SetActive(true);
                                ReplayBtn.PointerDown.AddListener(OnReplayButtonClick);


                                _randCelebration = MathUtil.random(0, 2);

                                GoalCelebration(_randCelebration, player);
                            }).Play();
                    }, Ease.Linear);
                }
                else
                {
                    // step is captured because _currentStep is incremented below, before the
                    // delayed callbacks run.
                    int step = _currentStep;

                    bool intercepting = false;
                    PlayerMiniGameComponent interceptor = null;
                    // The marker chosen in the previous step tackles with a 50% chance, and only
                    // then does its MoveTo get true as the last argument. In step 0
                    // selectedOponent is still null, so no one tackles.
                    if (selectedOponent != null)
                    {
                        interceptor = selectedOponent;
                        intercepting = MathUtil.random(0f, 1f) > 0.5f;

                        if (intercepting)
                        {
                            interceptor.StopMovement();
                            interceptor.PlayAnimation(PlayerAnimations.Tackle,
                                _ball.RectTransform.anchoredPosition);

                            SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
                        }
                    }

                    // The first half is planned with isIntercepting false, so no opponent copies
                    // the carrier's target yet.
                    CalculateMoveTo(step, false);

                    foreach (PlayerMiniGameComponent player in _movementMap.Keys)
                    {
                        // Killing running tweens on each RectTransform lets the new run replace
                        // any unfinished one.
                        player.RectTransform.DOKill();

                        player.MoveTo(_movementMap[player], _duration / 2, false, 0.05f,
                            intercepting && interceptor == player);
                    }

                    // After 1.5 s the second half is re-planned with interception and run for
                    // another 1.5 s, with the ball following the carrier's new target. The ball
                    // call sits inside the loop, so it is issued once per player with the same
                    // arguments.
                    runTween = DOVirtual.DelayedCall(_duration / 2, () =>
                    {
                        CalculateMoveTo(step, true);
                        foreach (PlayerMiniGameComponent player in _movementMap.Keys)
                        {
                            player.RectTransform.DOKill();

                            player.MoveTo(_movementMap[player], _duration / 2);
                            _ball.MoveWithRun(
                                CalculateBallMoveToPosition(_ball.RectTransform.anchoredPosition,
                                    _movementMap[_playerPlayers[step]]), _duration / 2);
                        }
                    }).Play();

                    int ballMoveSpeed = 50;

                    // The kick point is the fraction 0.1 * distance / 50 of the carrier's
                    // first-half path; a distance of 150 gives 0.3. Vector2.Lerp clamps the
                    // fraction to at most 1.
                    float distanceToHit = 0.1f * Vector2.Distance(_playerPlayers[_currentStep].RectTransform.anchoredPosition, _movementMap[_playerPlayers[_currentStep]]) / (ballMoveSpeed);
                    
                    float animDelay = 0.2f;

                    Vector2 hitPosition = Vector2.Lerp(_playerPlayers[_currentStep].RectTransform.anchoredPosition, _movementMap[_playerPlayers[_currentStep]], distanceToHit);

                    Vector2[] positions =
                    {
                        hitPosition, 
                        CalculateBallMoveToPosition(hitPosition,
                            _movementMap[_playerPlayers[step]])
                    };

                    // The first half is split at that fraction: with 0.3 the ball takes 0.45 s to
                    // the kick point and 1.05 s to run on towards the carrier's target.
                    float[] durations =
                    {
                        _duration / 2 * distanceToHit, _duration / 2 * (1 - distanceToHit)
                    };

                    SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                    _ball.MoveToCallback(positions[0], durations[0], () => { _ball.MoveWithRun(positions[1], durations[1]); },
                        Ease.Linear);

                    // The tap window opens at 3 - 0.2 - r s, where r is drawn from the configured
                    // pass duration range, and stepTween ends the step at 2.8 s. With r = 0.5 the
                    // window runs from 2.3 s to 2.8 s; a tap before it is early, and no tap by 2.8
                    // s is a timeout.
                    tapTween = DOVirtual.DelayedCall(_duration - animDelay-MathUtil.random(AppConfig.Match.DynamicGoalPassDuration.Min, AppConfig.Match.DynamicGoalPassDuration.Max), () => { IsTap = true; }).Play();
                    stepTween = DOVirtual.DelayedCall(_duration - animDelay, NextIteration).Play();

                    // Both flags are cleared, so if stepTween fires before a good tap,
                    // NextIteration sees a timeout.
                    _isPlayerClicked = false;
                    _isPlayerInTime = false;
                    _currentStep++;

                    // After the last pass step, the current positions and first-half targets are
                    // snapshotted for the replay. The second-half targets later replace the
                    // first-half ones in _movementMap.
                    if (_currentStep >= _playerCount)
                    {
                        foreach (PlayerMiniGameComponent player in _oponentPlayers)
                        {
                            _replayStartPositions.Add(player, player.RectTransform.anchoredPosition);
                        }

                        foreach (PlayerMiniGameComponent player in _playerPlayers)
                        {
                            _replayStartPositions.Add(player, player.RectTransform.anchoredPosition);
                        }
                        
                        foreach (PlayerMiniGameComponent player in _oponentPlayers)
                        {
                            _replayMovePositions.Add(player, _movementMap[player]);
                        }

                        foreach (PlayerMiniGameComponent player in _playerPlayers)
                        {
                            _replayMovePositions.Add(player, _movementMap[player]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the point _ballDistance away from targetPosition at the angle from position to
        /// targetPosition, as computed by VectorUtils. It is used to aim the ball relative to the
        /// carrier's target.
        /// </summary>
        private Vector2 CalculateBallMoveToPosition(Vector2 position, Vector2 targetPosition)
        {
            return VectorUtils.PointByAngleAndDistance(targetPosition,
                VectorUtils.TwoPointsAngle(position, targetPosition),
                _ballDistance);
        }


        /// <summary>
        /// Stops and cross-fades both teams to idle; called before failure kicks and at the start
        /// and climax of the replay.
        /// </summary>
        private void StopAllPlayers()
        {
            foreach (PlayerMiniGameComponent player in _playerPlayers)
            {
                player.StopMovement();
                player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
            }

            foreach (PlayerMiniGameComponent player in _oponentPlayers)
            {
                player.StopMovement();
                player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
            }
        }

        private void OnReplayButtonClick()
        {
            ReplayBtn.PointerDown.RemoveAllListeners();
            // Killing the 8 s finish leaves the replay's own timer as the only one that ends the
            // game.
            EndTween.Kill();
            _transitionAnimation.Play("Play");
            // The true argument runs the delay on unscaled time.
            DOVirtual.DelayedCall(0.5f, StartReplay, true).Play();
        }

        /// <summary>
        /// Replays the last pass step and the shot from the snapshots. Players jump to their start
        /// positions, run to their first-half targets for 1.5 s, then run to their recorded end
        /// positions for dur. After that the stored shot is played again, and the game finishes 4.5
        /// s later.
        /// </summary>
        private void StartReplay()
        {
            StopAllPlayers();
            _goalkeeper.StopDelayedAnimations();
            ReplayBtn.gameObject.SetActive(false);
            ReplayIcon.SetActive(true);
            _cameraAnchor = _ball.RectTransform;
            VHSCommand = MonoCommand.Execute<VHSCommand>();
            foreach (KeyValuePair<PlayerMiniGameComponent, Vector2> replayStartPosition in _replayStartPositions)
            {
                replayStartPosition.Key.RectTransform.anchoredPosition = replayStartPosition.Value;
            }

            _goalkeeper.PlayAnimation(PlayerAnimations.Idle, PlayerAnimationDirection.Bot);
            // _currentStep equals _playerCount here, so this is the last carrier.
            _ball.RectTransform.anchoredPosition = new Vector2(_playerPlayers[_currentStep - 1].RectTransform.anchoredPosition.x,
                _playerPlayers[_currentStep - 1].RectTransform.anchoredPosition.y + _ballDistance);

            foreach (PlayerMiniGameComponent player in _replayMovePositions.Keys)
            {
                player.RectTransform.DOKill();

                player.MoveTo(_replayMovePositions[player], _duration / 2);
            }

            // dur scales the second half by how far teammate 0 got before the goal compared with
            // its planned target in _movementMap. For example, 150 of 200 units gives 1.5 * 0.75 =
            // 1.125 s.
            float dur = _duration / 2 * Vector2.Distance(_replayMovePositions[_playerPlayers[0]],
                _replayEndPositions[_playerPlayers[0]]) / Vector2.Distance(_replayMovePositions[_playerPlayers[0]],
                _movementMap[_playerPlayers[0]]);

            Debug.Log(dur);
            runTween = DOVirtual.DelayedCall(_duration / 2, () =>
                                                            {
                                                                foreach (PlayerMiniGameComponent player in
                                                                    _replayEndPositions.Keys)
                                                                {
                                                                    player.RectTransform.DOKill();

                                                                    player.MoveTo(_replayEndPositions[player], dur);
                                                                }

                                                                _ball.MoveWithRun(
                                                                    CalculateBallMoveToPosition(
                                                                        _ball.RectTransform.anchoredPosition,
                                                                        _replayEndPositions[
                                                                            _playerPlayers[_currentStep - 1]]), dur);
                                                            })
                .Play();

            _ball.MoveWithRun(CalculateBallMoveToPosition(_ball.RectTransform.anchoredPosition,
                _replayMovePositions[_playerPlayers[_currentStep - 1]]), _duration / 2);
            // After 1.5 + dur s of unscaled time the transition goes idle; 4 s later it plays
            // again, and 0.5 s after that FinishMiniGame runs.
            DOVirtual.DelayedCall(_duration / 2 + dur, () =>
                                                       {
                                                           _transitionAnimation.Play("Idle");

                                                           DOVirtual.DelayedCall(4, () =>
                                                                                   {
                                                                                       _transitionAnimation
                                                                                           .Play("Play");
                                                                                       DOVirtual
                                                                                           .DelayedCall(0.5f,
                                                                                               FinishMiniGame, true)
                                                                                           .Play();
                                                                                   })
                                                               .Play();

                                                           StopAllPlayers();

                                                           // The last carrier passes, then the shot repeats
                                                           // with the stored scorer, animation, goalkeeper
                                                           // reaction and celebration kind.
                                                           _playerPlayers[_currentStep - 1].PlayAnimation(
                                                               PlayerAnimations.Pass,
                                                               _playerPlayers[_currentStep - 1].CurrentDirection);
                                                           PlayerMiniGameComponent player =
                                                               _playerPlayers[_randPlayer];
                                                           float speed = 500;
                                                           float animDelay = 0.2f;

                                                           var destination = _randAnimation == 0
                                                               ? player.RectTransform.anchoredPosition
                                                               : new Vector2(player.RectTransform.anchoredPosition.x,
                                                                   player.RectTransform.anchoredPosition.y + 40);

                                                           float duration =
                                                               Vector2.Distance(_ball.RectTransform.anchoredPosition,
                                                                   destination) / speed;

                                                           int positionIndex =
                                                               (int) (player.RectTransform.anchoredPosition.x /
                                                                      ((_rightBorder - _leftBorder) / 5));

                                                           if (_randAnimation < 2)
                                                           {
                                                               PlayerAnimationDirection direction =
                                                                   PlayerAnimationDirection.Bot;

                                                               if (positionIndex < 0)
                                                               {
                                                                   direction = PlayerAnimationDirection.TopRight;
                                                               }
                                                               else if (positionIndex == 0)
                                                               {
                                                                   direction = PlayerAnimationDirection.Top;
                                                               }
                                                               else
                                                               {
                                                                   direction = PlayerAnimationDirection.TopLeft;
                                                               }

                                                               player.PlayAnimation(_randAnimation == 0
                                                                       ? PlayerAnimations.Pass
                                                                       : PlayerAnimations.LongShot,
                                                                   direction, duration - animDelay);
                                                           }
                                                           else if (_randAnimation == 2)
                                                           {
                                                               // In the replay the bicycle-kick facing comes from
                                                               // the lane instead of an angle: left lanes use
                                                               // BotLeft, the centre Bot and right lanes BotRight.
                                                               PlayerAnimationDirection direction = PlayerAnimationDirection.Bot;
                                                               
                                                               if (positionIndex < 0)
                                                               {
                                                                   direction = PlayerAnimationDirection.BotLeft;
                                                               }
                                                               else if (positionIndex == 0)
                                                               {
                                                                   direction = PlayerAnimationDirection.Bot;
                                                               }
                                                               else
                                                               {
                                                                   direction = PlayerAnimationDirection.BotRight;
                                                               }
                                                           
                                                               player.PlayAnimation(PlayerAnimations.BycicleKick,
                                                                   direction,
                                                                   duration - animDelay);
                                                           }

                                                           SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                                                           _ball.MoveToCallback(destination, duration, () =>
                                                           {
                                                               SoundManager.Instance
                                                                   .PlayEffect(SoundEffect.BallKick);

                                                               _flashes.Play("GoalFlash");
                                                               var netPosition =
                                                                   new Vector2(_netPositionsX[positionIndex + 2],
                                                                       _netPositionY);
                                                               float netDuration = Vector2.Distance(
                                                                   _ball.RectTransform.anchoredPosition,
                                                                   netPosition) / speed;
                                                               _ball.MoveToCallback(netPosition, netDuration,
                                                                   () =>
                                                                   {
                                                                       _ball.MoveToCallback(
                                                                           new Vector2(netPosition.x, _topBorder), 3f,
                                                                           () => _ball.StopAnimation(), Ease.Linear);
                                                                   }, Ease.Linear);
                                                               Sequence sequence = DOTween.Sequence();
                                                               sequence.AppendInterval(netDuration / 2f)
                                                                   .AppendCallback(() =>
                                                                   {
                                                                       _goalkeeper.PlayAnimation(positionIndex >= 0
                                                                               ? PlayerAnimations.Dive
                                                                               : PlayerAnimations.DiveLeft,
                                                                           PlayerAnimationDirection.Bot);

                                                                   }).AppendInterval(netDuration / 2f)
                                                                   .AppendCallback(() =>
                                                                   {
                                                                       // The stored reaction is reused, so the goalkeeper
                                                                       // reacts as in the live goal.
                                                                       switch (_randGoalkeeperUpset)
                                                                       {
                                                                           case 0:
                                                                               _goalkeeper.PlayAnimation(
                                                                                   positionIndex >= 0
                                                                                       ? PlayerAnimations.LieRight
                                                                                       : PlayerAnimations.LieLeft,
                                                                                   0f, true);
                                                                               break;
                                                                           case 1:
                                                                               _goalkeeper.PlayAnimation(
                                                                                   positionIndex >= 0
                                                                                       ? PlayerAnimations.UpsetRight
                                                                                       : PlayerAnimations.UpsetLeft,
                                                                                   0f, true);
                                                                               break;
                                                                       }

                                                                       _cameraAnchor = player.RectTransform;
                                                                       SoundManager.Instance
                                                                           .PlayEffect(
                                                                               SoundEffect.BallNetHit);
                                                                       _net.Play((positionIndex + 2).ToString());


                                                                       // The celebration kind is the same as live, but its
                                                                       // waypoint jitter is drawn anew.
                                                                       GoalCelebration(_randCelebration, player);
                                                                   }).Play();
                                                           }, Ease.Linear);
                                                       }, true).Play();
        }

        /// <summary>
        /// Plays the goal sound and sign, then gives every teammate a path: kind 0 is one point
        /// with a random x of ±50 held for 7 s, kind 1 the circle and kind 2 the square. The last
        /// argument marks the scorer.
        /// </summary>
        private void GoalCelebration(int randCelebration, PlayerMiniGameComponent player)
        {
            SoundManager.Instance.PlayEffect(SoundEffect.GoalCelebration);

            _goalSign.Play("Play");

            switch (randCelebration)
            {
                case 0:
                    foreach (PlayerMiniGameComponent teammate in _playerPlayers)
                    {
                        teammate.Celebration(
                            new Vector2[]
                            {
                                new Vector2(MathUtil.random(-50, 50), 0)
                            },
                            new float[]
                            {
                                7
                            },
                            teammate == player);
                    }
                    break;
                case 1:
                    // One direction is drawn for the whole team, so all teammates walk the circle
                    // the same way.
                    bool isCircleForward = MathUtil.random(0f, 1f) > 0.5f;
                    foreach (PlayerMiniGameComponent teammate in _playerPlayers)
                    {
                        var positions = new Vector2[CelebrationPositionsCircle.Length];
                        var durations = new float[CelebrationPositionsCircle.Length];
                        
                        for (int i = 0; i < CelebrationPositionsCircle.Length; i++)
                        {
                            // When isCircleForward is false the waypoints are walked in reverse order;
                            // both paths start and end at the same point.
                            var waypoint = !isCircleForward ? CelebrationPositionsCircle.Length - i - 1 : i;
                            positions[i] = new Vector2(CelebrationPositionsCircle[waypoint].x + MathUtil.random(-20, 20),
                                CelebrationPositionsCircle[waypoint].y + MathUtil.random(-20, 20));

                            // The first segment starts at the teammate's current position, and
                            // each segment's time is its length over the configured speed; 300
                            // units at a speed of 150 take 2 s.
                            Vector2 prevPosition = new Vector2();
                            if (i == 0)
                            {
                                prevPosition = teammate.RectTransform.anchoredPosition;
                            }
                            else
                            {
                                prevPosition = positions[i - 1];
                            }
                            
                            durations[i] = Vector2.Distance(positions[i], prevPosition) / AppConfig.Match.DynamicGoalPlayerSpeed;
                        }

                        teammate.Celebration(positions, durations,
                            teammate == player);
                    }

                    break;
                case 2:
                    // Same construction as the circle, with the square waypoints and its own
                    // shared direction.
                    bool isSquareForward = MathUtil.random(0f, 1f) > 0.5f;
                    foreach (PlayerMiniGameComponent teammate in _playerPlayers)
                    {
                        var positions = new Vector2[CelebrationPositionsSquare.Length];
                        var durations = new float[CelebrationPositionsSquare.Length];
                        
                        for (int i = 0; i < CelebrationPositionsSquare.Length; i++)
                        {
                            var waypoint = !isSquareForward ? CelebrationPositionsSquare.Length - i - 1 : i;
                            positions[i] = new Vector2(CelebrationPositionsSquare[waypoint].x + MathUtil.random(-20, 20),
                                CelebrationPositionsSquare[waypoint].y + MathUtil.random(-20, 20));
                            
                            Vector2 prevPosition = new Vector2();
                            if (i == 0)
                            {
                                prevPosition = teammate.RectTransform.anchoredPosition;
                            }
                            else
                            {
                                prevPosition = positions[i - 1];
                            }
                            
                            durations[i] = Vector2.Distance(positions[i], prevPosition) / AppConfig.Match.DynamicGoalPlayerSpeed;
                        }
                        
                        
                        teammate.Celebration(positions, durations,
                            teammate == player);
                    }
                    break;
            }
        }

        /// <summary>
        /// Finishes the replay command if one was started, plays the miss sound only when no goal
        /// was scored, and raises OnFinished_Event.
        /// </summary>
        private void FinishMiniGame()
        {
            if (VHSCommand != null)
            {
                VHSCommand.FinishCommand();
            }
            if (!IsGoal)
            {
                SoundManager.Instance.PlayEffect(SoundEffect.MissGoal,0.2f);
            }
            OnFinished_Event?.SafeInvoke(this);
        }
    }
}
