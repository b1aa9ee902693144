/*
 * Runs a timed one-on-one mini-game inside a pop-up: the player dribbles toward the goal by
 * pressing points on the field, and a press inside the goal mouth shoots.
 * OnPopUpWindowModelApplied picks a random difficulty index, spawns the player and opponents, and
 * rolls speeds and a time limit. The Ready button then starts the run. Every frame, Update redraws
 * objects in depth order, counts down the timer, checks for goal, out of play and tackles, re-aims
 * the goalkeeper and opponents, and moves the camera. All the ending paths share the _isEnd flag,
 * so only the first one to trigger acts, and each schedules FinishMiniGame, which raises
 * OnFinished_Event with IsGoal set.
 */
using System;
using System.Collections.Generic;
using LinqTools;
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.OneOnOneMiniGameWindow
{
    /// <summary>
    /// Gets field presses through Unity's pointer interfaces. Only the potential-drag callback does
    /// any work; the other drag handlers are empty.
    /// </summary>
    public sealed class OneOnOneMiniGameWindowController : PopUpWindowControllerWithModel<OneOnOneMiniGameWindowModel>, 
        IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Raised once FinishMiniGame runs, 2 seconds after a loss or 6 seconds after a goal; read
        /// IsGoal on the sender for the result.
        /// </summary>
        public event Action<OneOnOneMiniGameWindowController> OnFinished_Event;

        #region EditorFields

        [SerializeField] private GameObject _playerPrefab;
        [SerializeField] private GameObject _targetPrefab;

        [SerializeField] private Animator _explosion;
        
        [SerializeField] private RectTransform _field;
        [SerializeField] private Image _fieldImg;
        [SerializeField] private Transform _holder;

        /// <summary>
        /// Everything whose draw order depends on its height on the field; Update gives these their
        /// sibling indices by y.
        /// </summary>
        private List<Transform> _layerObjects = new List<Transform>();
        
        [SerializeField] private GameObject _readyTutorial;
        [SerializeField] private GameObject _readyInput;

        [SerializeField] private Sprite[] _fieldSprites;
        
        [SerializeField] private ExtendedButton ReadyBtn;

        [SerializeField] private PlayerMiniGameComponent _goalkeeper;
        [SerializeField] private PlayerMiniGameComponent _player;
        [SerializeField] private BallMiniGameComponent _ball;

        [SerializeField] private GameObject _netHighlight;

        [SerializeField] private Animator _net;
        [SerializeField] private Animator _goalSign;
        [SerializeField] private Animator _flashes;

        [SerializeField] private TextMeshProUGUI _timer;

        #endregion
        
        /// <summary>
        /// Window rect, used as the camera viewport size when clamping and centring the field.
        /// </summary>
        private RectTransform CachedRectTransform;
        
        /// <summary>
        /// Playable area in field-local units: x from -471 to 471, y from 0 to 923. A ball outside
        /// it counts as out of play.
        /// </summary>
        private float _rightBorder = 471;
        private float _leftBorder = -471;
        private float _botBorder = 0;
        private float _topBorder = 923;
        
        /// <summary>
        /// Goal mouth width: CheckGoal requires x strictly between -72 and 72.
        /// </summary>
        private float _goalkeeperLeft = -72;
        private float _goalkeeperRight = 72;
        
        private float _goalkeeperY = 912;
        
        private float _adBanner = 988;
        
        /// <summary>
        /// X offsets in the net; a shot's index in this array (60 is 0, -60 is 4) names the net
        /// animation state that plays.
        /// </summary>
        private float[] _netPositionsX = new[] {60f, 30f, 0f, -30f, -60f};
        /// <summary>
        /// The goal mouth spans y 924 to 974, which lies just above _topBorder (923), so a goal
        /// position also satisfies CheckOutField.
        /// </summary>
        private float _netPositionY = 974;
        private float _netPositionMinY = 924;
        
        /// <summary>
        /// Offset from the goalkeeper where a dived-at ball ends up, 30 units to the side and 20
        /// up.
        /// </summary>
        private float _goalkeeperBallDiffX = 30f;
        private float _goalkeeperBallDiffY = 20f;
        
        /// <summary>
        /// Area where the goalkeeper counts as standing near goal, so a save is a dive rather than
        /// a tackle.
        /// </summary>
        private float _goalkeeperSquareMinX = -285f;
        private float _goalkeeperSquareMaxX = 285f;
        
        private float _goalkeeperSquareMinY = 694f;
        private float _goalkeeperSquareMaxY = 924f;

        /// <summary>
        /// Gap kept between the player and the ball while dribbling, and the overshoot of the ball
        /// target past a pressed point.
        /// </summary>
        private float _ballDistance = 10;
        
        /// <summary>
        /// Rolled per game from the difficulty's Min/Max ranges; these divide distances to give
        /// tween durations.
        /// </summary>
        private float _goalkeeperSpeed;
        private float _oponentSpeed;

        private GameObject _target;
        
        public bool IsGoal = false;

        #region Paths

        private string snowParticlePath = "Game/Components/MiniGames/Particles/SnowParticle";
        private string confettiParticlePath = "Game/Components/MiniGames/Particles/ConfettiExplodeParticle";

        #endregion
        
        /// <summary>
        /// _isStart becomes true on Ready. _isEnd becomes true on the first ending so no later
        /// check fires. _isGoalkeeperRun becomes true once the goalkeeper starts chasing.
        /// </summary>
        private bool _isStart;
        private bool _isGoalkeeperRun;
        private bool _isEnd;
        
        /// <summary>
        /// Seconds between re-aims of the goalkeeper and opponents at the moving ball.
        /// </summary>
        private float _goalkeeperUpdate = 0.1f;
        private float _oponentUpdate = 0.1f;

        #region Players

        private List<PlayerMiniGameComponent> _oponentPlayers = new List<PlayerMiniGameComponent>();

        /// <summary>
        /// Whatever the camera follows: the ball first, then the goalkeeper or tackler when they
        /// take the ball.
        /// </summary>
        private RectTransform _cameraAnchor;

        #endregion

        /// <summary>
        /// Pending call that idles the player at the end of a run; killed when a new press or a
        /// kick replaces it.
        /// </summary>
        private Tween _runEndTween;
        /// <summary>
        /// Created empty at setup and filled only when a shot is taken; killed in FinishMiniGame so
        /// its endless loop stops.
        /// </summary>
        private Sequence _highlightSequence;

        private float _goalkeeperCurrentDuration;
        private float _oponentCurrentDuration;

        /// <summary>
        /// Remaining seconds; it only counts down after _isStart.
        /// </summary>
        private float _currentTimer;

        /// <summary>
        /// Left empty, so the Android back button does nothing while the mini-game runs.
        /// </summary>
        protected override void OnAndroidBackButtonDown() { }

        /// <summary>
        /// Builds a fresh round from the model; a null model leaves the window untouched after the
        /// base call.
        /// </summary>
        protected override void OnPopUpWindowModelApplied(OneOnOneMiniGameWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);
            
            if (model == null)
                return;

            CachedRectTransform = GetComponent<RectTransform>();

            // FieldIndex must be a valid index into _fieldSprites.
            _fieldImg.sprite = _fieldSprites[model.FieldIndex];
            
            _readyTutorial.SetActive(true);
            _readyInput.gameObject.SetActive(true);
            
            _netHighlight.SetActive(false);
            
            IsGoal = false;

            _layerObjects.Add(_ball.transform);
            _layerObjects.Add(_net.transform);
            _layerObjects.Add(_goalkeeper.transform);
            
            // The same difficulty index selects into PlayerCount, GoalkeeperSpeed, PlayerSpeed and
            // Duration, so those config lists must be at least as long as PlayerCount.
            int difficulty = MathUtil.random(0, AppConfig.Match.OneOnOneMiniGameConfig.PlayerCount.Count - 1);
            int oponents = AppConfig.Match.OneOnOneMiniGameConfig.PlayerCount[difficulty];

            _goalkeeper.transform.localPosition = new Vector2(0, _goalkeeperY);
            _goalkeeperSpeed = MathUtil.random(AppConfig.Match.OneOnOneMiniGameConfig.GoalkeeperSpeed[difficulty].Min,
                AppConfig.Match.OneOnOneMiniGameConfig.GoalkeeperSpeed[difficulty].Max);

            _oponentSpeed = MathUtil.random(AppConfig.Match.OneOnOneMiniGameConfig.PlayerSpeed[difficulty].Min,
                AppConfig.Match.OneOnOneMiniGameConfig.PlayerSpeed[difficulty].Max);

            var playerObject = Instantiate(_playerPrefab);
            _player = playerObject.GetComponent<PlayerMiniGameComponent>();

            _player.transform.parent = _holder;
            _player.transform.localScale = Vector2.one;
            // Spawns the player in the bottom quarter of the field: y between 0 and 923 / 4 =
            // 230.75, anywhere across the width.
            var position = new Vector2(MathUtil.random(_leftBorder, _rightBorder),
                MathUtil.random(_botBorder, (_topBorder - _botBorder) / 4f));
            _player.transform.localPosition = position;
            
            _player.Init(model.PlayerColor);

            _layerObjects.Add(playerObject.transform);
            
            // Puts the ball _ballDistance (10) units above the player, so the run starts with the
            // ball in front.
            var ballPosition = new Vector2(position.x, position.y + _ballDistance);
            _ball.RectTransform.anchoredPosition = ballPosition;
            
            // Centres the camera on the ball at once: the field shifts by minus the ball's x, and
            // by half the window height minus the ball's y, before SetFieldPosition clamps it.
            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x, CachedRectTransform.rect.height / 2 - _ball.transform.localPosition.y));
            _cameraAnchor = _ball.GetComponent<RectTransform>();
            
            _goalkeeper.PlayAnimation(PlayerAnimations.Idle, ballPosition, 0f, isWaitFinish: false);
            
            for (int i = 0; i < oponents; i++)
            {
                var oponent = Instantiate(_playerPrefab);
                var oponentComponent = oponent.GetComponent<PlayerMiniGameComponent>();
                oponent.transform.parent = _field;
                oponent.transform.localScale = Vector2.one;
                // Opponents spawn in the third quarter of the field height, y between 461.5 and
                // 692.25, so they stand between the player and the goal.
                var oponentPosition = new Vector2(MathUtil.random(_leftBorder, _rightBorder),
                    MathUtil.random((_topBorder - _botBorder) / 2, (_topBorder - _botBorder) * 3 / 4));
                oponent.transform.localPosition = oponentPosition;
                _oponentPlayers.Add(oponentComponent);
                
                oponentComponent.Init(model.OponentColor);

                _layerObjects.Add(oponent.transform);
            }

            if (PopUpWindowModel.Snow)
            {
                // Created under the goal sign to take its position, then moved to the window root;
                // Unity's parent setter keeps world position, so it stays there.
                GameObject snowParticle =
                    Instantiate(Resources.Load(snowParticlePath) as GameObject, _goalSign.transform);
                snowParticle.transform.localScale = Vector3.one;
                snowParticle.transform.parent = transform;
            }

            _highlightSequence = DOTween.Sequence();

            _currentTimer = MathUtil.random(AppConfig.Match.OneOnOneMiniGameConfig.Duration[difficulty].Min,
                AppConfig.Match.OneOnOneMiniGameConfig.Duration[difficulty].Max);
            
            // The Ready listener is attached only after a 0.5 s delay, so presses before then do
            // nothing.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ShootToScore);
                ReadyBtn.PointerUp.AddListener(OnReadyClickerBtnClicked_Handler);
            }).Play();
            
        }

        protected override void OnPopUpWindowModelChanged(OneOnOneMiniGameWindowModel model) { }
        
         /// <summary>
         /// Starts play: listeners are removed first so a second press cannot restart the run. The
         /// player and ball then head straight for the goalkeeper's current spot, taking distance /
         /// OneOnOnePlayerSpeed seconds; for example, 600 units at a speed of 300 takes 2 s.
         /// </summary>
         private void OnReadyClickerBtnClicked_Handler()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Whistle);
            
            ReadyBtn.PointerUp.RemoveAllListeners();

            _readyInput.gameObject.SetActive(false);
            _readyTutorial.SetActive(false);
            
            _isStart = true;
            
            _player.MoveTo(_goalkeeper.RectTransform.anchoredPosition, Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);
            _ball.Move(_goalkeeper.RectTransform.anchoredPosition, Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);
        }

        /// <summary>
        /// Keeps the field covering the window. x is limited to plus or minus (field width - window
        /// width) / 2; for example, a field 1200 wide in a 1080 window allows -60 to 60. y is
        /// limited from -(field height - window height) up to 0.
        /// </summary>
        private void SetFieldPosition(Vector2 newPos)
        {
            var posX = Mathf.Clamp(newPos.x, -(_field.rect.width - CachedRectTransform.rect.width) / 2, (_field.rect.width - CachedRectTransform.rect.width) / 2);
            
            var posY = Mathf.Clamp(newPos.y, -(_field.rect.height - CachedRectTransform.rect.height), 0f);
            
            _field.anchoredPosition = new Vector2(posX, posY);
        }

        private void Update()
        {
            // Sorts from highest y to lowest and gives each object its rank as sibling index, so
            // objects nearer the bottom draw last and appear in front.
            var order = _layerObjects.OrderByDescending(x => x.localPosition.y);
            foreach (var item in order)
            {
                item.SetSiblingIndex(order.IndexOf(item));
            }

            if (_isStart)
            {
                _currentTimer -= Time.deltaTime;
                
                // Time ran out: everyone freezes, the loss finish is scheduled, and the ball is
                // knocked 150 units in the player's facing direction.
                if (!_isEnd && _currentTimer < 0)
                {
                    _isEnd = true;
                    _player.StopMovement();
                    _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
                    _goalkeeper.StopMovement();
                    _goalkeeper.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
                    
                    foreach (var oponent in _oponentPlayers)
                    {
                        oponent.StopMovement();
                        oponent.PlayAnimation(PlayerAnimations.Idle, oponent.CurrentDirection, isWaitFinish: false);
                    }
                    
                    DelayedLoseFinish();
                    KickBallAway(_player);
                }
                
            }
            // Rounds up for display, so 4.2 s shows as 5; negative remainders show as 0.
            var time = Math.Ceiling(_currentTimer);
            _timer.text = string.Format("{0} seconds", time < 0 ? 0 : time);
            // Dribbling the ball into the goal mouth also scores. This check runs before the
            // out-of-play one because the goal area lies above _topBorder and would otherwise
            // count as out.
            if (!_isEnd && CheckGoal(_ball.RectTransform.anchoredPosition))
            {
                _isEnd = true;
                IsGoal = true;
                _ball.StopMovement();
                _ball.StopAnimation();
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
                _goalkeeper.StopMovement();
                _goalkeeper.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
                    
                foreach (var oponent in _oponentPlayers)
                {
                    oponent.StopMovement();
                    oponent.PlayAnimation(PlayerAnimations.Idle, oponent.CurrentDirection, isWaitFinish: false);
                }
                GoalCelebration();
            }
            if (!_isEnd && CheckOutField(_ball.RectTransform.anchoredPosition))
            {
                _isEnd = true;
                _ball.StopMovement();
                _ball.StopAnimation();
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
                _goalkeeper.StopMovement();
                _goalkeeper.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
                    
                foreach (var oponent in _oponentPlayers)
                {
                    oponent.StopMovement();
                    oponent.PlayAnimation(PlayerAnimations.Idle, oponent.CurrentDirection, isWaitFinish: false);
                }
                
                DelayedLoseFinish();
            }

            _goalkeeperCurrentDuration += Time.deltaTime;
            _oponentCurrentDuration += Time.deltaTime;
            
            // The goalkeeper stays put until the ball passes the configured height. The first
            // run's duration uses the goalkeeper's distance to the player, not to the ball.
            if (!_isEnd && !_isGoalkeeperRun)
            {
                var ballPosition = _ball.RectTransform.anchoredPosition;
                if (ballPosition.y > AppConfig.Match.OneOnOneGoalGoalkeeperDistanceRun)
                {
                    _isGoalkeeperRun = true;
                    _goalkeeper.MoveTo(_ball.RectTransform.anchoredPosition,
                        Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition,
                            _player.RectTransform.anchoredPosition) / _goalkeeperSpeed, isSlowRun: true, 0f, isWaitFinish: false);
                    _goalkeeperCurrentDuration = 0;
                }
            }
            
            // Every _goalkeeperUpdate (0.1 s) the goalkeeper's tween is stopped and restarted
            // toward the ball's current position, so he tracks a moving ball.
            if (!_isEnd && _isGoalkeeperRun && _goalkeeperCurrentDuration > _goalkeeperUpdate)
            {
                _goalkeeper.StopMovement();
                _goalkeeper.MoveTo(_ball.RectTransform.anchoredPosition,
                    Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition,
                        _player.RectTransform.anchoredPosition) / _goalkeeperSpeed, isSlowRun: true, 0f, isWaitFinish: false);
                _goalkeeperCurrentDuration = 0;
            }
            
            // Opponents re-aim every _oponentUpdate seconds once play has started; each run's
            // duration is its distance to the player divided by _oponentSpeed.
            if (!_isEnd && _isStart && _oponentCurrentDuration > _oponentUpdate)
            {
                foreach (var oponent in _oponentPlayers)
                {
                    oponent.StopMovement();
                    oponent.MoveTo(_ball.RectTransform.anchoredPosition,
                        Vector2.Distance(oponent.RectTransform.anchoredPosition,
                            _player.RectTransform.anchoredPosition) / _oponentSpeed, isSlowRun: true, 0f, isWaitFinish: false);
                    _oponentCurrentDuration = 0;
                }
            }

            // The goalkeeper is tested before the opponents, and _isEnd blocks later tests, so
            // when several are in range only the first tackler in this order takes the ball.
            if (!_isEnd && Vector2.Distance(_ball.RectTransform.anchoredPosition, _goalkeeper.RectTransform.anchoredPosition) <
                AppConfig.Match.OneOnOneGoalGoalkeeperDistanceTackle)
            {
                _isEnd = true;
                BallTackled(_goalkeeper);
            }
            
            foreach (var oponent in _oponentPlayers)
            {
                if (!_isEnd && Vector2.Distance(_ball.RectTransform.anchoredPosition, oponent.RectTransform.anchoredPosition) <
                    AppConfig.Match.OneOnOneGoalGoalkeeperDistanceTackle)
                {
                    _isEnd = true;
                    BallTackled(oponent);
                }
            }

            // Each frame the camera covers 15% of the remaining gap to the anchor; for example, a
            // 100-unit gap becomes 85, then 72.25.
            if (_cameraAnchor != null)
            {
                SetFieldPosition(Vector2.Lerp(_field.anchoredPosition, new Vector2(-_cameraAnchor.anchoredPosition.x,
                    CachedRectTransform.rect.height / 2 - _cameraAnchor.anchoredPosition.y), 0.15f));
            }
        }

        /// <summary>
        /// Acts as the press handler: turning off the drag threshold makes it fire as soon as the
        /// press lands. Presses before Ready or after an ending are ignored.
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            Debug.Log("potentialDrag");
            eventData.useDragThreshold = false;
            
            Debug.Log("down");
            
            if (!_isStart || _isEnd)
                return;

            // Converts the screen press through the main camera into field-local coordinates, the
            // space all the border checks use.
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(eventData.position);
            Vector3 newLocalPos = _field.InverseTransformPoint(worldPos);

            // A press inside the goal mouth is a shot. It shows the kick effect at the press
            // point, blinks the net highlight (0.5 s on, 0.5 s off, looping until finish), and
            // kicks from the ball's current spot.
            if (CheckGoal(newLocalPos))
            {
                _explosion.GetComponent<RectTransform>().anchoredPosition = newLocalPos.ToVector2();
                _explosion.Play("Kick");

                float animDur = 0.5f;
                
                _highlightSequence.AppendCallback(() => { _netHighlight.SetActive(true); })
                    .AppendInterval(animDur)
                    .AppendCallback(() =>
                    {
                        _netHighlight.SetActive(false);
                    })
                    .AppendInterval(animDur)
                    .SetLoops(-1)
                    .Play();
                KickBall(_ball.RectTransform.anchoredPosition, newLocalPos);
                
                
                return;
            }

            // Any earlier target marker fades out over 0.5 s and is then destroyed.
            if (_target != null)
            {
                // A local copy is captured because _target is reassigned below, and the callback
                // must destroy the old marker, not the new one.
                var target = _target;
                _target.GetComponent<Image>().DOFade(0, 0.5f).OnComplete(() => { Destroy(target); }).Play();
            }
            
            _runEndTween?.Kill();
            _target = Instantiate(_targetPrefab);
            _target.transform.parent = _holder;
            _target.transform.localScale = Vector2.one;
            _target.transform.localPosition = new Vector3(newLocalPos.x, newLocalPos.y, 0);

            _player.StopMovement();
            // Run time is distance / OneOnOnePlayerSpeed, the same figure the idle timer below
            // uses.
            _player.MoveTo(newLocalPos, Vector2.Distance(newLocalPos, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);
            
            // The ball's goal is a point _ballDistance past the pressed spot, so it stays ahead of
            // the player when he stops.
            var ballMoveToPosition =
                CalculateBallMoveToPosition(_player.RectTransform.anchoredPosition, newLocalPos);
            // Snaps the ball to _ballDistance along the line toward its goal; for example, a
            // 200-unit line gives t = 0.05, which puts it 10 units in front.
            _ball.RectTransform.anchoredPosition = Vector2.Lerp(_player.RectTransform.anchoredPosition,
                ballMoveToPosition, _ballDistance / Vector2.Distance(ballMoveToPosition, _player.RectTransform.anchoredPosition));

            _ball.MoveWithRun(ballMoveToPosition,
                Vector2.Distance(ballMoveToPosition, _ball.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);

            // Idles the player once the run should be over; a newer press or a kick kills it
            // first.
            _runEndTween = DOVirtual.DelayedCall(Vector2.Distance(newLocalPos, _player.RectTransform.anchoredPosition)
                                          / AppConfig.Match.OneOnOnePlayerSpeed, () =>
            {
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
            }).Play();
        }

        /// <summary>
        /// Offsets targetPosition by _ballDistance at the angle VectorUtils.TwoPointsAngle gives
        /// from position to targetPosition.
        /// </summary>
        private Vector2 CalculateBallMoveToPosition(Vector2 position, Vector2 targetPosition)
        {
            return targetPosition.PointByAngleAndDistance(
                VectorUtils.TwoPointsAngle(position, targetPosition),
                _ballDistance);
        }

        /// <summary>
        /// Unity's input module sends the potential-drag call only to an object it finds as a drag
        /// handler, so these empty handlers keep the press handler working.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData) { }

        public void OnDrag(PointerEventData eventData) { }

        public void OnEndDrag(PointerEventData eventData) { }

        /// <summary>
        /// Sets _isEnd first so Update stops all its checks. It then walks the straight shot at 21
        /// evenly spaced samples (t = i / 20). The first sample near the goalkeeper, in the goal,
        /// or out of play decides the outcome. The ball reaches sample i after 0.8 * i / 20
        /// seconds; for example, i = 10 gives 0.4 s.
        /// </summary>
        private void KickBall(Vector2 startPos, Vector2 endPos)
        {
            _isEnd = true;
            _runEndTween?.Kill();

            _player.StopMovement();
            _player.PlayAnimation(PlayerAnimations.Kick, _player.CurrentDirection, isWaitFinish: false);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick);
            _goalkeeper.StopMovement();
            
            foreach (var oponent in _oponentPlayers)
            {
                oponent.StopMovement();
                oponent.PlayAnimation(PlayerAnimations.Idle, oponent.CurrentDirection, isWaitFinish: false);
            }
            
            var steps = 20;
            var duration = 0.8f;

            for (int i = 0; i <= steps; i++)
            {
                var newPos = Vector2.Lerp(startPos, endPos, 1f / steps * i);

                var nearPlayer = CheckNearPlayers(newPos);
                
                if (nearPlayer != null)
                {
                    _cameraAnchor = _goalkeeper.RectTransform;
                    GoalkeeperSave(startPos, newPos, duration * i / steps);
                    return;
                }

                // Checked before out of play because goal positions also lie above _topBorder. The
                // endpoint is always inside the goal, so the last sample scores unless the
                // goalkeeper or an earlier out-of-play sample stops the shot.
                if (CheckGoal(newPos))
                {
                    IsGoal = true;
                    ScoreGoal(endPos, duration * i / steps);
                    return;
                }

                if (CheckOutField(newPos))
                {
                    OutField(newPos, duration * i / steps);
                    IsGoal = false;
                    return;
                }
            }
        }

        /// <summary>
        /// position is the sample where the goalkeeper met the ball, and dur is the time the ball
        /// takes to get there. Inside his square and more than 25 units from the kick, he dives to
        /// the ball's side and the ball ends 30 units beside and 20 above him; otherwise he tackles
        /// and the ball comes to his feet. Either way the loss finish follows and he clears the
        /// ball.
        /// </summary>
        void GoalkeeperSave(Vector2 startPosition, Vector2 position, float dur)
        {    
            if (CheckGoalkeeperSquare(_goalkeeper.RectTransform.anchoredPosition) 
                && Vector2.Distance(startPosition, _goalkeeper.RectTransform.anchoredPosition) > 25f)
            {
                _goalkeeper.PlayAnimation(position.x < _goalkeeper.RectTransform.anchoredPosition.x ? PlayerAnimations.LeftGoalkeeperSave : PlayerAnimations.RightGoalkeeperSave, _goalkeeper.CurrentDirection, isWaitFinish: false);
                _ball.MoveToCallback(
                    new Vector2(_goalkeeper.RectTransform.anchoredPosition.x + _goalkeeperBallDiffX * (position.x > _goalkeeper.RectTransform.anchoredPosition.x ? 1 : -1), _goalkeeper.RectTransform.anchoredPosition.y + _goalkeeperBallDiffY), dur, () =>
                    {
                        DelayedLoseFinish();
                        KickBallAway(_goalkeeper);
                    }, Ease.Linear);
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Tackle);
                _goalkeeper.PlayAnimation(PlayerAnimations.GoalkeeperTackle, _goalkeeper.CurrentDirection, isWaitFinish: false);
                _ball.MoveToCallback(new Vector2(_goalkeeper.RectTransform.anchoredPosition.x, _goalkeeper.RectTransform.anchoredPosition.y), dur, () =>
                {
                    DelayedLoseFinish();
                    KickBallAway(_goalkeeper);
                }, Ease.Linear);
            }
        }

        /// <summary>
        /// Plays the goal for a shot aimed at position.x, letting the ball reach the net after dur
        /// seconds.
        /// </summary>
        void ScoreGoal(Vector2 position, float dur)
        {
            Debug.Log("goal");
            _flashes.Play("GoalFlash");
            var seq = DOTween.Sequence();

            // Picks the net offset closest to position.x, keeping the earlier one on ties; for
            // example, x = 40 is 10 from 30 and 20 from 60, so it picks 30.
            var netIndex = _netPositionsX.Aggregate((x1, x2) =>
                Mathf.Abs(x1 - position.x) > Mathf.Abs(x2 - position.x) ? x2 : x1);

            // Captured before the ball moves, so both goalkeeper reactions face the side the ball
            // was kicked from.
            var ballPos = _ball.RectTransform.anchoredPosition;
            
            if (CheckGoalkeeperSquare(_goalkeeper.RectTransform.anchoredPosition))
            {
                _goalkeeper.PlayAnimation(ballPos.x < _goalkeeper.RectTransform.anchoredPosition.x ? PlayerAnimations.LeftGoalkeeperSave : PlayerAnimations.RightGoalkeeperSave, _goalkeeper.CurrentDirection, isWaitFinish: false); 
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Tackle);
                _goalkeeper.PlayAnimation(PlayerAnimations.GoalkeeperTackle, _goalkeeper.CurrentDirection, isWaitFinish: false);
            }

            // Turns the chosen offset into its array index (30 becomes 1), which later names the
            // net animation state.
            netIndex = Array.IndexOf(_netPositionsX, netIndex);

            // When the ball lands, one of two fly animations plays at random, then the net ripple
            // and celebration start.
            seq.AppendInterval(dur).AppendCallback(() =>
            {
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        _goalkeeper.PlayAnimation(ballPos.x < _goalkeeper.RectTransform.anchoredPosition.x ? PlayerAnimations.BackwardLeftGoalkeeperFly : PlayerAnimations.BackwardRightGoalkeeperFly, 0f, isWaitFinish: true);
                        break;
                    case 1:
                        _goalkeeper.PlayAnimation(ballPos.x < _goalkeeper.RectTransform.anchoredPosition.x ? PlayerAnimations.LeftGoalkeeperFly : PlayerAnimations.RightGoalkeeperFly, 0f, isWaitFinish: true);
                        break;
                }

                
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallNetHit);
                _net.Play(netIndex.ToString());
                GoalCelebration();
            }).Play();

            // The ball enters the net at y 974 after dur, then drifts over 3 s to y 923, bouncing
            // twice in scale and height.
            _ball.MoveTo(new Vector2(position.x, _netPositionY), dur);
            DOVirtual.DelayedCall(dur, () =>
            {
                _ball.MoveToCallback(new Vector2(position.x, _topBorder), 3f, () =>
                {
                    _ball.StopAnimation();
                }, Ease.Linear);

                float[] scales = new[] {1.0f, 1.5f, 1.0f, 1.5f, 1.0f};
                float[] heights = new[] {0.0f, 5.0f, 0.0f, 5.0f, 0.0f};
                _ball.DoScaleSeq(scales, heights, 2f);


            }).Play();
        }

        /// <summary>
        /// The ball is sent to the nearer post top, x -72 or 72 by its side at kick time and y 934.
        /// It then rolls 30 units outward and 15 up over 3 s. The loss finish is scheduled at once,
        /// so the window can finish 2 s later, before the roll ends.
        /// </summary>
        void OutField(Vector2 fieldOutPos, float duration)
        {
            var ballPos = _ball.RectTransform.anchoredPosition;
            Vector2 pos = new Vector2();
            Debug.Log(fieldOutPos);
            pos = new Vector2(ballPos.x < 0 ? _goalkeeperLeft : _goalkeeperRight, _netPositionMinY + 10);
            DelayedLoseFinish();

           _ball.MoveToCallback(pos, duration, () =>
            {
                _ball.MoveToCallback(new Vector2(pos.x < 0 ? pos.x - 30 : pos.x + 30, pos.y + 15), 3f, () =>
                {
                    _ball.StopAnimation();
                }, Ease.Linear);

                float[] scales = new[] {1.0f, 1.5f, 1.0f, 1.5f, 1.0f};
                float[] heights = new[] {0.0f, 5.0f, 0.0f, 5.0f, 0.0f};
                _ball.DoScaleSeq(scales, heights, 2f);
            }, Ease.Linear);
        }
        
        /// <summary>
        /// Only the goalkeeper can intercept a shot; returns him when within the catch distance,
        /// otherwise null.
        /// </summary>
        private PlayerMiniGameComponent CheckNearPlayers(Vector2 position)
        {
            if (Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition, position) < AppConfig.Match.OneOnOneGoalGoalkeeperDistanceCatch)
            {
                return _goalkeeper;
            }

            return null;
        }

        /// <summary>
        /// Freezes everyone, moves the camera to the tackler, and clears the ball only 50 units
        /// instead of the default 150.
        /// </summary>
        private void BallTackled(PlayerMiniGameComponent tacklePlayer)
        {
            _player.StopMovement();
            _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
            _goalkeeper.StopMovement();
            _goalkeeper.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection, isWaitFinish: false);
            
            foreach (var oponent in _oponentPlayers)
            {
                oponent.StopMovement();
                oponent.PlayAnimation(PlayerAnimations.Idle, oponent.CurrentDirection, isWaitFinish: false);
            }
            
            _cameraAnchor = tacklePlayer.RectTransform;
            DelayedLoseFinish();
            tacklePlayer.PlayAnimation(PlayerAnimations.GoalkeeperTackle, _goalkeeper.CurrentDirection, isWaitFinish: false);
            KickBallAway(tacklePlayer, 50f);
            
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Tackle);
        }
        
        /// <summary>
        /// Turns the direction enum's number into an angle of value × 45°: 0 points along +x and 2
        /// along +y. For example, value 1 with distance 150 gives an offset of about (106, 106).
        /// The target is fixed from the ball's current spot, and the kick itself happens 0.2 s
        /// later.
        /// </summary>
        private void KickBallAway(PlayerMiniGameComponent player, float distance = 150)
        {
            float xOffset = distance * Mathf.Cos((int) player.CurrentDirection * 45 * Mathf.Deg2Rad);
            float yOffset = distance * Mathf.Sin((int) player.CurrentDirection * 45 * Mathf.Deg2Rad);

            var newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + xOffset, _ball.RectTransform.anchoredPosition.y + yOffset);

            DOTween.Sequence().AppendInterval(0.2f).AppendCallback(() =>
            {
                player.StopMovement();
                player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick);
                _ball.MoveToBounce(newPos, 1f, 25f, 1.5f, Ease.OutQuad);
            }).Play();
        }

        /// <summary>
        /// Spawns confetti at 70× scale on the window and finishes after 6 s, leaving time for the
        /// goal sign animation.
        /// </summary>
        void GoalCelebration()
        {
            GameObject confettiParticle =
                Instantiate(Resources.Load(confettiParticlePath) as GameObject, transform);

            confettiParticle.transform.localScale = Vector3.one * 70;

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GoalCelebration);
            _goalSign.Play("Play");
            DOVirtual.DelayedCall(6, FinishMiniGame).Play();
        }

        /// <summary>
        /// Plays the fail sounds and finishes after 2 s; IsGoal stays false on these paths.
        /// </summary>
        void DelayedLoseFinish()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MiniGameFail);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GoalMissCrowd, 0.5f);
            DOVirtual.DelayedCall(2, FinishMiniGame).Play();
        }

        /// <summary>
        /// Open rectangle of the goal mouth: (0, 950) is a goal; (72, 950) is not, since the bounds
        /// are exclusive.
        /// </summary>
        bool CheckGoal(Vector2 position)
        {
            return position.x > _goalkeeperLeft && position.x < _goalkeeperRight &&
                   position.y > _netPositionMinY && position.y < _netPositionY;
        }
        
        /// <summary>
        /// Open rectangle near the goal, x from -285 to 285 and y from 694 to 924, that decides
        /// dive versus tackle.
        /// </summary>
        bool CheckGoalkeeperSquare(Vector2 position)
        {
            return position.x > _goalkeeperSquareMinX && position.x < _goalkeeperSquareMaxX &&
                   position.y > _goalkeeperSquareMinY && position.y < _goalkeeperSquareMaxY;
        }

        /// <summary>
        /// True outside the playable area. The goal mouth counts too, which is why callers test
        /// CheckGoal first.
        /// </summary>
        bool CheckOutField(Vector2 position)
        {
            return position.x > _rightBorder || position.x < _leftBorder || position.y > _topBorder ||
                   position.y < _botBorder;
        }

        /// <summary>
        /// Plays an extra miss sound when there was no goal, and stops the endless highlight loop
        /// before notifying listeners.
        /// </summary>
        private void FinishMiniGame()
        {
            if (!IsGoal)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f);
            }
            
            _highlightSequence.Kill();

            OnFinished_Event.SafeInvoke(this);
        }
    }
}
