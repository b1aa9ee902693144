/*
 * Runs a one-on-one running mini-game on a scrolling field. InitField spawns the user's player
 * with the ball near the bottom and a number of opponents in the middle band. NewRoundStart then
 * sends the player toward the goal. Each press either redirects the run to that point or, when it
 * lands in the goal mouth, kicks the ball there. Update does the rest every frame: it re-sorts
 * draw order, ends the round when the ball enters the goal, leaves the field or reaches an
 * opponent, retargets opponents through MatchService.RunBehaviour, and eases the field so the
 * player stays in view. Every ending sets _isEnd before DelayedFinish schedules OnRoundEnd two
 * seconds later.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using LinqTools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.IndividualTrainingMiniGameWindow
{
    /// <summary>
    /// The drag interfaces are implemented so a press on the window reaches
    /// OnInitializePotentialDrag; the begin, drag and end handlers do nothing.
    /// </summary>
    public class IndividualTrainingRunMiniGameWindowController : IndividualTrainingMiniGameWindowController, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        private Animator _explosion;
        [SerializeField]
        private GameObject _targetPrefab;
        [SerializeField]
        private GameObject _netHighlight;

        /// <summary>
        /// Playable field rectangle in field-local units. A ball beyond any of these edges counts
        /// as out of the field. _botBorder keeps its default of zero, so the field spans y 0 to
        /// 923.
        /// </summary>
        private float _rightBorder = 471;
        private float _leftBorder = -471;
        private float _topBorder = 923;
        private float _botBorder;

        /// <summary>
        /// Horizontal limits of the goal mouth, used by CheckGoal and OutField, and the y the
        /// player runs to at round start.
        /// </summary>
        private float _goalkeeperLeft = -72;
        private float _goalkeeperRight = 72;
        private float _goalkeeperY = 850;
        private float _goalkeeperSpeed;

        private float _adBanner = 988;
        /// <summary>
        /// Gap kept between the player and the ball while running, also passed to
        /// CalculateBallMoveToPosition.
        /// </summary>
        private float _ballDistance = 10;

        /// <summary>
        /// Net animation slots from x 60 down to -60. ScoreGoal plays the state named after the
        /// index of the slot nearest the shot.
        /// </summary>
        private float[] _netPositionsX = new float[5] { 60, 30, 0, -30, -60 };
        /// <summary>
        /// Goal depth runs from _netPositionMinY, the goal line and equal to _topBorder, up to
        /// _netPositionY, the net.
        /// </summary>
        private float _netPositionY = 974;
        private float _netPositionMinY = 923;

        /// <summary>
        /// Seconds between opponent retargeting passes in Update. _oponentSpeeds holds one speed
        /// per opponent, indexed like _oponentPlayers.
        /// </summary>
        private float _oponentUpdate = 0.1f;
        private float[] _oponentSpeeds;

        [SerializeField]
        private PlayerMiniGameComponent _player;
        protected List<PlayerMiniGameComponent> _oponentPlayers = new List<PlayerMiniGameComponent>();

        /// <summary>
        /// Marker shown at the last pressed point. Markers are recycled through _targetPool, which
        /// OnPopUpStart fills with ten.
        /// </summary>
        private Image _target;
        private Stack<Image> _targetPool = new Stack<Image>();

        private float _oponentCurrentDuration;

        /// <summary>
        /// _isStart blocks presses and opponent movement until NewRoundStart. _isEnd is set by
        /// every ending, so the goal, out-of-field and tackle checks fire once per round.
        /// </summary>
        private bool _isStart;
        private bool _isEnd;

        /// <summary>
        /// Delayed call that idles the player when the current run should arrive. It is killed
        /// whenever a new run or a kick replaces it.
        /// </summary>
        private Tween _runEndTween;

        private Sequence _highlightSequence;

        /// <summary>
        /// DefencePosition is the centre of the goal line. TargetPosition is the player's
        /// destination as the opponents see it.
        /// </summary>
        private Vector2 DefencePosition;
        private Vector2 TargetPosition;

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);
            // Pre-creates ten inactive markers under _holder so early presses reuse pooled
            // objects.
            for (int i = 0; i < 10; i++)
            {
                var target = Instantiate(_targetPrefab, _holder).GetComponent<Image>();
                target.gameObject.SetActive(false);
                _targetPool.Push(target);
            }
        }

        /// <summary>
        /// Rebuilds the round from scratch. It cancels tweens left from the last round and destroys
        /// the old player and opponents, removing their transforms from _layerObjects so Update
        /// stops sorting them. It then spawns new ones before the base runs.
        /// </summary>
        protected override void InitField()
        {
            IsGoal = false;
            _isEnd = false;
            if (_highlightSequence != null)
            {
                _highlightSequence.Kill(false);
            }
            _netHighlight.SetActive(false);
            _ball.StopMovement();
            _ball.StopAnimation();

            if (_runEndTween != null)
            {
                _runEndTween.Kill(false);
            }

            foreach (var player in _oponentPlayers.ToList())
            {
                player.StopMovement();
                _layerObjects.Remove(player.transform);
                Destroy(player.gameObject);
            }
            _oponentPlayers = new List<PlayerMiniGameComponent>();

            if (_player != null)
            {
                Destroy(_player.gameObject);
                _layerObjects.Remove(_player.transform);
            }

            var playerObject = Instantiate(_playerPrefab);
            _player = playerObject.GetComponent<PlayerMiniGameComponent>();
            _player.transform.parent = _holder;
            _player.transform.localScale = Vector2.one;

            // The player starts at a random x across the full width and a y in the lowest quarter
            // of the field, 0 to 230.75 with the current borders.
            var playerPosition = new Vector2(MathUtil.random(_leftBorder, _rightBorder), MathUtil.random(_botBorder, (_topBorder - _botBorder) / 4f));
            _player.transform.localPosition = playerPosition;
            _player.Init(Color.white);
            _layerObjects.Add(playerObject.transform);

            DefencePosition = new Vector2(0, _netPositionMinY);
            var ballPosition = new Vector2(playerPosition.x, playerPosition.y + _ballDistance);
            _ball.RectTransform.anchoredPosition = ballPosition;
            // Snaps the field so the ball sits horizontally centred at half the window height,
            // before Update starts easing it toward _cameraAnchor.
            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x, CachedRectTransform.rect.height / 2f - _ball.transform.localPosition.y));
            _cameraAnchor = _player.GetComponent<RectTransform>();

            // Opponent count is _currentStep + 2, so a value of 0 gives two opponents and 3 gives
            // five. Opponents are parented to _field, the player to _holder.
            var count = _currentStep + 2;
            _oponentSpeeds = new float[count];
            for (int i = 0; i < count; i++)
            {
                var playerOponentObject = Instantiate(_playerPrefab);
                var playerOponent = playerOponentObject.GetComponent<PlayerMiniGameComponent>();
                playerOponentObject.transform.parent = _field;
                playerOponentObject.transform.localScale = Vector2.one;

                // Opponents start in the band between half and three quarters of the field height,
                // 461.5 to 692.25.
                var oponentPosition = new Vector2(MathUtil.random(_leftBorder, _rightBorder), MathUtil.random((_topBorder - _botBorder) / 2f, (_topBorder - _botBorder) * 3f / 4f));
                playerOponentObject.transform.localPosition = oponentPosition;

                _oponentPlayers.Add(playerOponent);
                playerOponent.Init(_playerColor);
                _layerObjects.Add(playerOponentObject.transform);

                _oponentSpeeds[i] = MathUtil.random(AppConfig.Match.OneOnOneMiniGameConfig.PlayerSpeed[1].Min, AppConfig.Match.OneOnOneMiniGameConfig.PlayerSpeed[1].Max);
                // Opponents from the third onward are 15% slower; for example, a rolled speed of
                // 200 becomes 170.
                if (i >= 2)
                {
                    _oponentSpeeds[i] *= 0.85f;
                }
            }

            base.InitField();
        }

        /// <summary>
        /// Starts the run. Player and ball head straight for (0, _goalkeeperY) at
        /// OneOnOnePlayerSpeed, and a delayed call idles the player after the matching travel time;
        /// for example, from (0, 100) at speed 300 that is 750 / 300 = 2.5 s. TargetPosition is set
        /// at once.
        /// </summary>
        public override void NewRoundStart()
        {
            base.NewRoundStart();
            var playerPosition = new Vector2(0, _goalkeeperY);
            _player.MoveTo(playerPosition, Vector2.Distance(playerPosition, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);
            _ball.Move(playerPosition, Vector2.Distance(playerPosition, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);

            _runEndTween = DOVirtual.DelayedCall(Vector2.Distance(playerPosition, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed, () =>
            {
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
            }).Play();
            TargetPosition = playerPosition;
            _isStart = true;
        }

        /// <summary>
        /// Counts the goal before the base round-end logic, so GoalCount already includes this
        /// round when the base runs.
        /// </summary>
        public override void OnRoundEnd()
        {
            if (IsGoal)
            {
                GoalCount++;
            }
            base.OnRoundEnd();
        }

        /// <summary>
        /// Every press arrives here because the drag threshold is turned off. A press inside the
        /// goal rectangle kicks toward that point; any other press redirects the run. Presses
        /// before NewRoundStart or after the round ended are ignored.
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
            if (!_isStart || _isEnd)
            {
                return;
            }

            // Converts the screen point into _field local space, the same space as the player, the
            // ball and the border constants.
            var pointToWorld = Camera.main.ScreenToWorldPoint(eventData.position);
            var localPoint = _field.InverseTransformPoint(pointToWorld);

            if (CheckGoal(localPoint))
            {
                _explosion.GetComponent<RectTransform>().anchoredPosition = localPoint.ToVector2();
                _explosion.Play("Kick");
                var blinkTime = 0.5f;

                // Blinks the net highlight, half a second on and half a second off, looping until
                // InitField kills it.
                _highlightSequence = DOTween.Sequence();
                _highlightSequence.AppendCallback(() =>
                {
                    _netHighlight.SetActive(true);
                }).AppendInterval(blinkTime).AppendCallback(() =>
                {
                    _netHighlight.SetActive(false);
                }).AppendInterval(blinkTime)
               .SetLoops(-1).Play();

                KickBall(_ball.RectTransform.anchoredPosition, localPoint);
                return;
            }

            // The previous marker fades out over half a second, then returns to the pool with its
            // alpha restored. oldTarget is captured because _target is replaced below before the
            // fade ends.
            if (_target != null)
            {
                var oldTarget = _target;
                _target.DOFade(0, 0.5f).OnComplete(() =>
                {
                    oldTarget.gameObject.SetActive(false);
                    oldTarget.color = Color.white;
                    _targetPool.Push(oldTarget);
                }).Play();
            }

            // Cancels the previous run's stop call so it cannot idle the player partway through
            // the new run.
            _runEndTween.Kill(false);

            Image target = _targetPool.Count <= 0 ? Instantiate(_targetPrefab).GetComponent<Image>() : _targetPool.Pop();
            target.transform.parent = _holder;
            target.transform.localScale = Vector2.one;
            target.transform.localPosition = new UnityEngine.Vector3(localPoint.x, localPoint.y, 0);
            target.gameObject.SetActive(true);
            _target = target;

            _player.StopMovement();
            _player.MoveTo(localPoint, Vector2.Distance(localPoint, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);

            var ballMoveToPosition = CalculateBallMoveToPosition(_player.RectTransform.anchoredPosition, localPoint);
            // Places the ball _ballDistance along the line from the player to ballMoveToPosition.
            // For example, with that point 110 units away, the ball sits at 10/110 of the way.
            _ball.RectTransform.anchoredPosition = Vector2.Lerp(_player.RectTransform.anchoredPosition, ballMoveToPosition, _ballDistance / Vector2.Distance(ballMoveToPosition, _player.RectTransform.anchoredPosition));
            _ball.MoveWithRun(ballMoveToPosition, Vector2.Distance(ballMoveToPosition, _ball.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed);

            // The stop call fires after the same travel time given to MoveTo, so the idle
            // animation starts on arrival.
            _runEndTween = DOVirtual.DelayedCall(Vector2.Distance(localPoint, _player.RectTransform.anchoredPosition) / AppConfig.Match.OneOnOnePlayerSpeed, () =>
            {
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
            }).Play();

            // Opponents learn the new destination only after half a second of unscaled time, which
            // gives the player a head start.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                TargetPosition = localPoint;
            }, true).Play();
        }

        /// <summary>
        /// Uses the angle between position and targetPosition to derive a point _ballDistance from
        /// targetPosition. The ball is rolled to that point.
        /// </summary>
        private Vector2 CalculateBallMoveToPosition(Vector2 position, Vector2 targetPosition) =>
            targetPosition.PointByAngleAndDistance(position.TwoPointsAngle(targetPosition), _ballDistance);

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }

        private void Update()
        {
            // Sets draw order by height. Transforms with a larger y get lower sibling indices and
            // are drawn first, so lower figures overlap those above them.
            var sorted = _layerObjects.OrderByDescending(x => x.localPosition.y);
            foreach (Transform item in sorted)
            {
                item.SetSiblingIndex(sorted.IndexOf(item));
            }

            // The goal check comes before the out-of-field check because the goal rectangle lies
            // above _topBorder, which CheckOutField would also report.
            if (!_isEnd && CheckGoal(_ball.RectTransform.anchoredPosition))
            {
                _isEnd = true;
                IsGoal = true;
                _ball.StopMovement();
                _ball.StopAnimation();
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
                foreach (var player in _oponentPlayers)
                {
                    player.StopMovement();
                    player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                }
                DelayedFinish();
            }
            if (!_isEnd && CheckOutField(_ball.RectTransform.anchoredPosition))
            {
                _isEnd = true;
                IsGoal = false;
                _ball.StopMovement();
                _ball.StopAnimation();
                _player.StopMovement();
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
                foreach (var player in _oponentPlayers)
                {
                    player.StopMovement();
                    player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                }

                DelayedFinish();
            }

            // Opponents are retargeted at most every 0.1 s. Each one's behaviour is chosen by its
            // list index cast to RunOponentType, and the first opponent's position is passed to
            // all of them. A target under 5 units away leaves the opponent idle, facing the ball.
            _oponentCurrentDuration += Time.deltaTime;
            if (!_isEnd && _isStart && _oponentCurrentDuration > _oponentUpdate)
            {
                _oponentPlayers.ForEach(player =>
                {
                    player.StopMovement();
                    var newOponentTargetPosition = MatchService.RunBehaviour((RunOponentType)_oponentPlayers.IndexOf(player), player.RectTransform.anchoredPosition, _ball.RectTransform.anchoredPosition, _oponentPlayers[0].RectTransform.anchoredPosition, DefencePosition, TargetPosition);
                    if (Vector2.Distance(newOponentTargetPosition, player.RectTransform.anchoredPosition) >= 5)
                    {
                        player.MoveTo(newOponentTargetPosition, Vector2.Distance(player.RectTransform.anchoredPosition, newOponentTargetPosition) / _oponentSpeeds[_oponentPlayers.IndexOf(player)], true);
                    }
                    else
                    {
                        player.PlayAnimation(PlayerAnimations.Idle, _ball.RectTransform.anchoredPosition);
                    }
                    _oponentCurrentDuration = 0;
                });
            }
            // Checked every frame: any opponent closer to the ball than
            // IndividualRunDistanceTackle ends the round with a tackle. _isEnd keeps later
            // opponents in the same pass from tackling too.
            _oponentPlayers.ForEach(player =>
            {
                if (!_isEnd && Vector2.Distance(_ball.RectTransform.anchoredPosition, player.RectTransform.anchoredPosition) < AppConfig.Match.IndividualRunDistanceTackle)
                {
                    _isEnd = true;
                    BallTackled(player);
                }
            });

            // Eases the field 15% of the remaining way each frame toward centring _cameraAnchor,
            // so the follow lag depends on frame rate.
            if (_cameraAnchor != null)
            {
                SetFieldPosition(Vector2.Lerp(_field.anchoredPosition, new Vector2(-_cameraAnchor.anchoredPosition.x, CachedRectTransform.rect.height / 2f - _cameraAnchor.anchoredPosition.y), 0.15f));
            }
        }

        /// <summary>
        /// Resolves the shot in advance by sampling 101 points along the straight line from start
        /// to end. At each point, in order, it checks for an opponent within catch range, the goal,
        /// and out of field, and the first hit decides the outcome. Elapsed time scales with the
        /// sample; for example, point 50 is reached after 0.4 s of the 0.8 s flight. Since endPos
        /// lies in the goal, the last sample scores unless an earlier one ends the shot.
        /// </summary>
        private void KickBall(Vector2 startPos, Vector2 endPos)
        {
            _isEnd = true;
            _runEndTween.Kill(false);
            _player.StopMovement();
            _player.PlayAnimation(PlayerAnimations.Kick, endPos);

            SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
            foreach (var player in _oponentPlayers)
            {
                player.StopMovement();
                player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);
            }

            var steps = 100;
            var flightTime = 0.8f;
            for (int i = 0; i <= steps; i++)
            {
                var pos = Vector2.Lerp(startPos, endPos, 1f / steps * i);

                var tacklePlayer = CheckNearPlayers(pos);
                if (tacklePlayer != null)
                {
                    Save(startPos, pos, flightTime * i / steps, tacklePlayer);
                    return;
                }

                if (CheckGoal(pos))
                {
                    IsGoal = true;
                    ScoreGoal(endPos, flightTime * i / steps);
                    return;
                }
                if (CheckOutField(pos))
                {
                    OutField(pos, flightTime * i / steps);
                    IsGoal = false;
                    return;
                }
            }
        }

        /// <summary>
        /// The ball flies linearly to the opponent who stopped it. Only on arrival does the round
        /// end and the base KickBallAway take over. IsGoal is not touched here.
        /// </summary>
        private void Save(Vector2 startPosition, Vector2 position, float dur, PlayerMiniGameComponent player)
        {
            SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
            player.PlayAnimation(PlayerAnimations.Tackle, _ball.RectTransform.anchoredPosition);

            _ball.MoveToCallback(new Vector2(player.RectTransform.anchoredPosition.x, player.RectTransform.anchoredPosition.y), dur, () =>
            {
                DelayedFinish();
                KickBallAway(player);
            }, Ease.Linear);
        }

        /// <summary>
        /// Picks the net slot whose x is nearest the shot, keeping the earlier slot on a tie; for
        /// example, x = 40 is 10 from 30 and 20 from 60, so slot 1 plays. The ball reaches the net
        /// line at dur, when the sound, net animation and DelayedFinish fire. It then drifts back
        /// to the goal line over 3 s while bouncing.
        /// </summary>
        private void ScoreGoal(Vector2 position, float dur)
        {
            Debug.Log("goal");
            var seq = DOTween.Sequence();

            var netIndex = _netPositionsX.Aggregate((x1, x2) => !(Mathf.Abs(x1 - position.x) > Mathf.Abs(x2 - position.x)) ? x1 : x2);
            netIndex = ArrayUtils.IndexOf(_netPositionsX, netIndex);
            seq.AppendInterval(dur).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                _net.Play(netIndex.ToString());
                DelayedFinish();
            }).Play();

            _ball.MoveTo(new Vector2(position.x, _netPositionY), dur);

            DOVirtual.DelayedCall(dur, () =>
            {
                _ball.MoveToCallback(new Vector2(position.x, _topBorder), 3f, () =>
                {
                    _ball.StopAnimation();
                }, Ease.Linear);

                float[] scales = new float[] { 1f, 1.5f, 1f, 1.5f, 1f };
                float[] heights = new float[] { 0f, 5f, 0f, 5f, 0f };

                _ball.DoScaleSeq(scales, heights, 2f);
            }).Play();
        }

        /// <summary>
        /// A shot that leaves the field is shown striking a goalpost. The ball goes to x ±72 just
        /// above the goal line, on the side given by the ball's current x, then rolls 30 further
        /// outward and 15 up over 3 s. The round end is scheduled at once, not at impact.
        /// </summary>
        private void OutField(Vector2 fieldOutPos, float duration)
        {
            var endPos = _ball.RectTransform.anchoredPosition.x >= 0 ? new Vector2(_ball.RectTransform.anchoredPosition.x, _ball.RectTransform.anchoredPosition.y) : new Vector2(_ball.RectTransform.anchoredPosition.x, _ball.RectTransform.anchoredPosition.y);
            var pos = new Vector2();
            Debug.Log(fieldOutPos);
            pos = new Vector2(endPos.x < 0 ? _goalkeeperLeft : _goalkeeperRight, _netPositionMinY + 10);
            DelayedFinish();
            _ball.MoveToCallback(pos, duration, () =>
            {
                _ball.MoveToCallback(new Vector2(pos.x < 0 ? pos.x - 30 : pos.x + 30, pos.y + 15), 3f, () =>
                {
                    _ball.StopAnimation();
                }, Ease.Linear);

                float[] scales = new float[] { 1f, 1.5f, 1f, 1.5f, 1f };
                float[] heights = new float[] { 0f, 5f, 0f, 5f, 0f };

                _ball.DoScaleSeq(scales, heights, 2f);
            }, Ease.Linear);
        }

        /// <summary>
        /// Returns the first opponent in list order within IndividualRunDistanceCatch, or null if
        /// none is that close.
        /// </summary>
        private PlayerMiniGameComponent CheckNearPlayers(Vector2 position)
        {
            foreach (var player in _oponentPlayers)
            {
                if (Vector2.Distance(player.RectTransform.anchoredPosition, position) < AppConfig.Match.IndividualRunDistanceCatch)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// Freezes every player, starts the two-second finish, and has the tackling opponent play
        /// its tackle and clear the ball through the base KickBallAway.
        /// </summary>
        private void BallTackled(PlayerMiniGameComponent tacklePlayer)
        {
            _player.StopMovement();
            _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
            foreach (var player in _oponentPlayers)
            {
                player.StopMovement();
                player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);
            }
            DelayedFinish();
            tacklePlayer.PlayAnimation(PlayerAnimations.Tackle, tacklePlayer.CurrentDirection);
            KickBallAway(tacklePlayer);

            SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
        }

        /// <summary>
        /// The sound follows IsGoal at the moment of the call. OnRoundEnd, and with it the goal
        /// count, runs two seconds later.
        /// </summary>
        private void DelayedFinish()
        {
            if (IsGoal)
            {
                SoundManager.Instance.PlayEffect(SoundEffect.TrainingFinish);
            }
            else
            {
                SoundManager.Instance.PlayEffect(SoundEffect.MiniGameFail);
            }
            DOVirtual.DelayedCall(2f, () =>
            {
                OnRoundEnd();
            }).Play();
        }

        /// <summary>
        /// Goal mouth rectangle with exclusive bounds: x in (-72, 72) and y in (923, 974).
        /// </summary>
        private bool CheckGoal(Vector2 position)
        {
            return position.x > _goalkeeperLeft && position.x < _goalkeeperRight && position.y > _netPositionMinY && position.y < _netPositionY;
        }

        /// <summary>
        /// True beyond any border, with the bottom edge at _botBorder, zero here. Points exactly on
        /// a border count as inside.
        /// </summary>
        private bool CheckOutField(Vector2 position)
        {
            return position.x > _rightBorder || position.x < _leftBorder || position.y > _topBorder || position.y < _botBorder;
        }
    }
}
