/*
 * Runs the tutorial's three-step free-kick mini game, in which the player drags to aim and set
 * power, then flicks the ball in a close-up view. Each round InitField places the ball, the hint
 * markers and, from the second step on, a three-player wall. OnEndDrag locks the aim and waits for
 * the close-up's BallKick event, and OnBallKicked then samples the flight in three legs (rise,
 * fall, roll) to find the first goal, opponent or border it meets. That outcome sets IsGoal and
 * starts a tweened animation that ends in DelayedFinish. After a two-second pause, OnRoundEnd
 * either starts the next round or finishes the game.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using SyroLio.Enums;
using System;
using System.Collections.Generic;
using LinqTools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// Field coordinates below are in the field's local space, with the ball starting at y 550 and
    /// the net line near y 924 to 974.
    /// </summary>
    public class TutorialStaticMiniGameWindowController : TutorialMiniGameWindow,
       IDragHandler, IBeginDragHandler, IEndDragHandler, IInitializePotentialDragHandler
    {
        [SerializeField] protected RectTransform TutorialAimHere;
        [SerializeField] protected RectTransform TutorialCircle;
        [SerializeField] protected RectTransform _arrow;
        [SerializeField] protected TutorialCloseUpComponent _closeUp;
        /// <summary>
        /// The play area runs from x -471 to 471 and y 0 to 923, and CheckOutField tests a point
        /// against these limits.
        /// </summary>
        protected float _botBorder = 0;
        protected float _rightBorder = 471;
        protected float _leftBorder = -471;
        protected float _topBorder = 923;
        /// <summary>
        /// These values bound the x range that CheckGoal accepts as scoring.
        /// </summary>
        protected float _goalkeeperLeft = -70;
        protected float _goalkeeperRight = 70;
        protected float _goalkeeperY = 912;
        /// <summary>
        /// This is the far y line used by OutField when the ball leaves over the top; it lies
        /// beyond _topBorder.
        /// </summary>
        protected float _adBanner = 988;
        /// <summary>
        /// These are the post x positions; an out-of-field exit within 5 units of one is treated as
        /// a post hit.
        /// </summary>
        protected float postMinX = -74;
        protected float postMaxX = 74;
        /// <summary>
        /// These are the x positions of the net animations, indexed by ScoreGoal to pick which one
        /// plays.
        /// </summary>
        protected float[] _netPositionsX = new float[] { 60, 30, 0, -30, -60 };
        /// <summary>
        /// A scored ball flies to _netPositionY, and a rolled-in goal stops at _netPositionRollY.
        /// The goal area starts at _netPositionMinY.
        /// </summary>
        protected float _netPositionY = 974;
        protected float _netPositionRollY = 950;
        protected float _netPositionMinY = 924;

        protected List<PlayerMiniGameComponent> _oponentPlayers = new List<PlayerMiniGameComponent>();
        private Vector2 _ballSpawnPos = new Vector2(0, 550);


        /// <summary>
        /// This is set once the drag is released, and it blocks further aiming until NewRoundStart
        /// clears it.
        /// </summary>
        protected bool _isArrowSet = false;
        protected bool _isStart = false;
        protected bool _isDragging = false;
        /// <summary>
        /// This scales the roll after landing; at 1 the ball rolls as far as the second flight leg.
        /// </summary>
        private float _rollCoef = 1f;


        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);
            // The game needs three goals in all; GoalCount rises only on a goal, so a missed step
            // is replayed.
            _maxSteps = 3;
            NewRound();
        }

        protected void InitField()
        {
            // Opponents from the previous round are removed from the depth-sorted list before they
            // are destroyed, so Update never sorts a destroyed transform.
            foreach (var opponent in _oponentPlayers.ToList())
            {
                opponent.StopMovement();
                _layerObjects.Remove(opponent.transform);
                Destroy(opponent.gameObject);
            }
            _oponentPlayers = new List<PlayerMiniGameComponent>();
            _ball.StopMovement();
            _ball.StopAnimation();
            var pos = _ballSpawnPos;
            _ball.RectTransform.anchoredPosition = pos;
            TutorialCircle.anchoredPosition = pos;
            TutorialCircle.gameObject.SetActive(true);
            _arrow.anchoredPosition = pos;
            _arrow.gameObject.SetActive(false);
            _arrow.sizeDelta = new Vector2(0, _arrow.sizeDelta.y);
            // This scrolls the field so the ball sits a third of the window height from the
            // bottom.
            SetFieldPosition(new Vector2(-pos.x, CachedRectTransform.rect.height / 3
                - _ball.transform.localPosition.y));
            Tutorial.gameObject.SetActive(true);
            TutorialAimHere.gameObject.SetActive(true);
            if (GoalCount == 0)
            {
                // On the first step the marker sits halfway from the ball to the net, at (0, 737).
                TutorialAimHere.anchoredPosition = Vector2.Lerp(pos, new Vector2(0, _netPositionMinY), 0.5f);
                Tutorial.anchoredPosition = _tutorBotPosition;
                TutorialText.text = AppConfig.Texts.Tutorial.StepGame0;
            }
            var wallSpacing = 15f;
            // The wall is built only from the second step on. Its y is the midpoint of ball and
            // net, (550 + 924) / 2 = 737.
            if (GoalCount > 0)
            {
                var wallSize = 3;
                for (int i = 0; i < wallSize; i++)
                {
                    var opponentObject = Instantiate(_playerPrefab);
                    var opponent = opponentObject.GetComponent<PlayerMiniGameComponent>();
                    opponentObject.transform.SetParent(_holder);
                    opponentObject.transform.localScale = Vector2.one;
                    // Wall centred halfway between ball and net line. With wallSpacing 15 and wallSize
                    // 3, x offsets are -22.5, -7.5 and 7.5 around pos.x / 2.
                    var wallPosition = new Vector2(pos.x / 2 + wallSpacing * i - wallSpacing * wallSize / 2, (pos.y + _netPositionMinY) / 2);
                    opponentObject.transform.localPosition = wallPosition;
                    _oponentPlayers.Add(opponent);
                    opponent.Init(_playerColor);
                    opponent.PlayAnimation(PlayerAnimations.Idle, pos, 0, false);
                    _layerObjects.Add(opponentObject.transform);
                }
            }

            if (GoalCount == 1)
            {
                // On the second step the marker is at (-45, 737), just left of the wall, to hint
                // at a curled shot around it.
                TutorialAimHere.anchoredPosition = new Vector2(-wallSpacing * 3, (pos.y + _netPositionMinY) / 2);
                Tutorial.anchoredPosition = _tutorBotPosition;
                TutorialText.text = AppConfig.Texts.Tutorial.StepGame2;
            }
            else if (GoalCount == 2)
            {
                // On the third step the marker is 40% of the way to the net: y = 550 + 0.4 × 374 ≈
                // 699.6.
                TutorialAimHere.anchoredPosition = Vector2.Lerp(pos, new Vector2(0, _netPositionMinY), 0.4f);
                Tutorial.anchoredPosition = _tutorBotPosition;
                TutorialText.text = AppConfig.Texts.Tutorial.StepGame4;
            }
        }

        /// <summary>
        /// InitField must run before NewRoundStart, because NewRoundStart re-enables input for the
        /// newly placed field.
        /// </summary>
        public virtual void NewRound()
        {
            InitField();
            NewRoundStart();
        }

        public void NewRoundStart()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Whistle);
            _isStart = true;
            _isArrowSet = false;
            IsGoal = false;
        }


        /// <summary>
        /// This is called two seconds after DelayedFinish. GoalCount grows only on a goal, so the
        /// same tutorial step repeats until it is scored.
        /// </summary>
        public void OnRoundEnd()
        {
            if (IsGoal)
            {
                GoalCount++;
            }
            if (GoalCount < _maxSteps)
            {
                DOVirtual.DelayedCall(0.5f, NewRound, false).Play();
            }
            else
            {
                DOVirtual.DelayedCall(0.5f, FinishMiniGame, false).Play();
            }
        }

        protected override void OnAndroidBackButtonDown(){}

        /// <summary>
        /// Objects with a higher y are placed earlier among their siblings, so objects lower on
        /// screen draw on top of them.
        /// </summary>
        private void Update()
        {
            var ordered = _layerObjects.OrderByDescending(x => x.localPosition.y);
            foreach (var x in ordered)
            {
                x.SetSiblingIndex(ordered.IndexOf(x));
            }

            // The field eases 15% per frame toward the position that keeps the camera anchor a
            // third of the window height from the bottom.
            if(_cameraAnchor != null)
            SetFieldPosition(Vector2.Lerp(_field.anchoredPosition,
                new Vector2(-_cameraAnchor.anchoredPosition.x, (CachedRectTransform.rect.height) / 3 -
                _cameraAnchor.anchoredPosition.y), 0.15f));
        }
        /// <summary>
        /// The player's direction enum value times 45° gives the angle, and the ball is sent 500
        /// units that way. For example, the value 2 gives 90°, which sends the ball straight up by
        /// 500.
        /// </summary>
        protected virtual void KickBallAway(PlayerMiniGameComponent player)
        {
            int kickDistance = 500;
            player.PlayAnimation(PlayerAnimations.Kick, player.CurrentDirection);
            float deltaX = kickDistance * Mathf.Cos((int)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            float deltaY = kickDistance * Mathf.Sin((int)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            var newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + deltaX,
                 _ball.RectTransform.anchoredPosition.y + deltaY);
            {
                var seq = DOTween.Sequence();
                seq.AppendInterval(0.2f).AppendCallback(() =>
                {
                    player.StopMovement();
                    player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick);

                    _ball.MoveToBounce(newPos, 2f, 50, 2, Ease.OutQuad);
                }).Play();
                
            }
        }

        /// <summary>
        /// Turning off the drag threshold makes the drag begin on the first movement, so the arrow
        /// appears at once.
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }
       
        /// <summary>
        /// A drag starts aiming only in an active round that is not yet aimed.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!_isStart)
            {
                return;
            }
            if (_isArrowSet)
            {
                return;
            }
            TutorialCircle.gameObject.SetActive(false);
            _arrow.gameObject.SetActive(true);
            _isDragging = true;
            SetArrowAngle(eventData);
        }
        public void OnDrag(PointerEventData eventData)
        {
            if (!_isStart)
            {
                return;
            }
            if (!_isDragging || _isArrowSet)
            {
                return;
            }
            SetArrowAngle(eventData);
        }

        /// <summary>
        /// Releasing the drag fixes ArrowAngle and ArrowPower from the final pointer position and
        /// hides the aiming hints. It then opens the close-up, whose BallKick event triggers the
        /// shot.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (!_isStart)
            {
                return;
            }
            if (!_isDragging || _isArrowSet)
            {
                return;
            }
            _isDragging = false;
            _isArrowSet = true;
            _arrow.gameObject.SetActive(false);
            TutorialAimHere.gameObject.SetActive(false);
            Tutorial.gameObject.SetActive(false);
            SetArrowAngle(eventData);
            // The tutorial panel is given the centred position and the next instruction for this
            // step while it is hidden.
            _closeUp.Show(0, GoalCount);
            if(GoalCount == 0)
            {
                Tutorial.anchoredPosition = _tutorCenterPosition;
                TutorialText.text = AppConfig.Texts.Tutorial.StepGame1;
            }
            else if(GoalCount == 1)
            {
                Tutorial.anchoredPosition = _tutorCenterPosition;
                TutorialText.text = AppConfig.Texts.Tutorial.StepGame3;
            }
            else if (GoalCount == 2)
            {
                Tutorial.anchoredPosition = _tutorCenterPosition;
                TutorialText.text = AppConfig.Texts.Tutorial.StepGame5;
            }
            _closeUp.BallKick += OnBallKicked;           
        }
        /// <summary>
        /// The handler unsubscribes first, so each aim produces only one shot. The first leg goes
        /// from the ball along ArrowAngle for half the maximum distance times power, and the second
        /// leg turns by kick.x times the maximum rotation.
        /// </summary>
        protected virtual void OnBallKicked(Vector2 kick)
        {
            _closeUp.BallKick -= OnBallKicked;
            var startPoint = (Vector2)_ball.RectTransform.localPosition;
            var secondPoint = VectorUtils.PointByAngleAndDistance(startPoint, ArrowAngle, ArrowPower * AppConfig.Match.StaticGoalMaxKickDistance / 2);
            var endPoint = VectorUtils.PointByAngleAndDistance(secondPoint, ArrowAngle + kick.x * AppConfig.Match.StaticGoalMaxKickRotation
                 , ArrowPower * AppConfig.Match.StaticGoalMaxKickDistance / 2);

            // A downward flick lifts the ball. The height is truncated, so kick.y = -0.37 gives
            // (int)(-3.7) × -1 = 3, and an upward or zero kick.y keeps it on the ground.
            var heightIndex = 0;
            var count = 10;
            if (kick.y < 0)
            {
                heightIndex = (int)(kick.y * count) * -1;
            }
            // Each leg takes totalDuration / 2 = 0.4 s, so sample i of 10 is reached after 0.04 ×
            // i s.
            var totalDuration = 0.8f;
            for (int i = 0; i <= count; i++)
            {
                var curPos = Vector2.Lerp(startPoint, secondPoint, (1f / count) * i);
                // This reduces to i + heightIndex > 12. With heightIndex 5, samples 8 to 10 of the
                // rising leg are high enough to pass over players and the goal, so only the border
                // is checked there.
                if (i - count + heightIndex - count / 5 > 0)
                {
                    
                    if (CheckOutField(curPos))
                    {
                        Debug.Log(curPos);
                        Debug.Log("Field");
                        OutField(curPos, secondPoint, 0, heightIndex, totalDuration / 2);
                        IsGoal = false;
                        return;
                    }
                }
                else
                {
                    // Players are checked before the goal, so a ball caught on the goal line
                    // counts as saved.
                    var nearPlayer = CheckNearPlayers(curPos);
                    if (nearPlayer != null)
                    {
                        if (_oponentPlayers.Contains(nearPlayer))
                        {
                            IsGoal = false;
                            // If the nearest player is not an opponent, the shot simply ends here
                            // with no animation.
                            OponentKick(nearPlayer, totalDuration * i / (2 * count), 0);
                        }
                        return;
                    }

                    if (CheckGoal(curPos))
                    {
                        IsGoal = true;
                        ScoreGoal(curPos, totalDuration * i / (2 * count), 0, 0);
                        return;
                    }
                    if (CheckOutField(curPos))
                    {
                        Debug.Log(curPos);
                        Debug.Log("Field");
                        OutField(curPos, secondPoint, 0, heightIndex, totalDuration / 2);
                        IsGoal = false;
                        return;
                    }
                }
            }
            // No hit on the first leg, so it is animated, rising from the ground to heightIndex.
            _ball.DoKickWithHeight(secondPoint, 0, heightIndex, totalDuration / 2);
            for (int i = 0; i <= count; i++)
            {
                var curPos = Vector2.Lerp(secondPoint, endPoint, (1f / count) * i);
                // This reduces to i + 2 < heightIndex. With heightIndex 5, samples 0 to 2 of the
                // falling leg are still high and only check the border.
                if (i + count / 5 < heightIndex)
                {
                    
                    if (CheckOutField(curPos))
                    {
                        Debug.Log("Field");
                        // The second leg starts after the first finishes, so these outcomes are
                        // delayed by half the total time.
                        DOVirtual.DelayedCall(totalDuration / 2, () =>
                        {
                            OutField(curPos, endPoint, heightIndex, 0, totalDuration / 2);
                        }).Play();
                        IsGoal = false;
                        return;
                    }
                }
                else
                {
                    var nearPlayer = CheckNearPlayers(curPos);
                    if (nearPlayer != null)
                    {
                        if (_oponentPlayers.Contains(nearPlayer))
                        {
                            IsGoal = false;
                            OponentKick(nearPlayer, totalDuration * i / (2 * count), totalDuration / 2);
                        }
                        return;
                    }
                    if (CheckGoal(curPos))
                    {
                        IsGoal = true;
                        ScoreGoal(curPos, totalDuration * i / (2 * count), totalDuration / 2, heightIndex);
                        return;
                    }
                    if (CheckOutField(curPos))
                    {
                        Debug.Log("Field");
                        DOVirtual.DelayedCall(totalDuration / 2, () =>
                        {
                            OutField(curPos, endPoint, heightIndex, 0, totalDuration / 2);
                        }).Play();
                        IsGoal = false;
                        return;
                    }
                }
            }
            // The roll continues in the second leg's direction for its length times _rollCoef, and
            // only players and the goal are tested along it.
            var dist = Vector2.Distance(secondPoint, endPoint) * _rollCoef;
            var rollEndPoint = VectorUtils.PointByAngleAndDistance(endPoint,
              VectorUtils.TwoPointsAngle(secondPoint, endPoint), dist);

            for (int i = 0; i <= count; i++)
            {
                var pos = Vector2.Lerp(endPoint, rollEndPoint, (1f / count) * i);
                var nearPlayer = CheckNearPlayers(pos);
                if (nearPlayer != null)
                {
                    if (_oponentPlayers.Contains(nearPlayer))
                    {
                        IsGoal = false;
                        // The ball stops at 90% of the way to the opponent.
                        RollToPlayer(secondPoint, endPoint, Vector2.Lerp(endPoint, nearPlayer.RectTransform.anchoredPosition, 0.9f), heightIndex, 0, totalDuration / 2);
                    }
                    return;
                }

                if (CheckGoal(pos))
                {
                    IsGoal = true;
                    KickNoTarget(secondPoint, endPoint, heightIndex, 0, totalDuration / 2);
                    return;
                }
            }
            KickNoTarget(secondPoint, endPoint, heightIndex, 0, totalDuration / 2);
        }

        /// <summary>
        /// After the given delay the ball finishes the falling leg, then bounces to playerPoint.
        /// Higher shots bounce with more power and scale: heightIndex 5 gives power 17.5 and scale
        /// 1.7.
        /// </summary>
        protected virtual void RollToPlayer(Vector2 startPoint, Vector2 endPoint, Vector2 playerPoint, int startHeightIndex, int endHeightIndex, float duration)
        {

            DOVirtual.DelayedCall(duration, () =>
            {
                _ball.DoKickWithHeight(endPoint, startHeightIndex, endHeightIndex, duration);
                DOVirtual.DelayedCall(duration, () =>
                {
                    DelayedFinish();
                    var heightFactor = 0.7f;
                    var power = 5f*startHeightIndex*heightFactor;
                    var scale = 1 + 0.2f * startHeightIndex * heightFactor;

                    _ball.MoveToBounce(playerPoint, 2f, power, scale, Ease.OutQuad, () =>
                    {
                        _ball.StopAnimation();
                    });
                }).Play();
            }).Play();
        }

        /// <summary>
        /// After the delay the ball finishes the falling leg, then rolls on by the leg's length.
        /// This path also handles rolled-in goals.
        /// </summary>
        protected virtual void KickNoTarget(Vector2 startPoint, Vector2 endPoint, int startHeightIndex, int endHeightIndex, float duration)
        {
            Debug.Log("Notarget");
            DOVirtual.DelayedCall(duration, () =>
            {
                _ball.DoKickWithHeight(endPoint, startHeightIndex, endHeightIndex, duration);
                DOVirtual.DelayedCall(duration, () =>
                {
                    DelayedFinish();
                    var dist = Vector2.Distance(startPoint, endPoint) * _rollCoef;
                    var heightFactor = 0.7f;
                    var power = 5f * startHeightIndex * heightFactor;
                    var scale = 1 + 0.2f * startHeightIndex*heightFactor;
                    var rollPoint = VectorUtils.PointByAngleAndDistance(endPoint,
                        VectorUtils.TwoPointsAngle(startPoint, endPoint), dist);
                    var stopPoint = rollPoint;
                    if (IsGoal)
                    {
                        // A rolled-in goal is held at y 950 so the ball stops in front of the net.
                        stopPoint = new Vector2(rollPoint.x,rollPoint.y < _netPositionRollY ? rollPoint.y : _netPositionRollY);
                    }
                    _ball.MoveToBounce(stopPoint,2f, power, scale, Ease.OutQuad, () =>
                    {
                        _ball.StopAnimation();
                    });
                }).Play();
            }).Play();
        }

        /// <summary>
        /// The exit point is the nearest crossing of a side border (at the x limit) or of the
        /// bottom or ad-board line (at the y limit). For example, from (0,550) toward (300,1100): x
        /// gives 471/300 = 1.57 and y gives 438/550 ≈ 0.80, so the ball hits the ad board near
        /// (239, 988).
        /// </summary>
        protected virtual void OutField(Vector2 fieldOutPos, Vector2 endPoint,
            int startHeightIndex, int endHeightIndex, float duration)
        {
            var startPos = new Vector2(_ball.RectTransform.anchoredPosition.x, _ball.RectTransform.anchoredPosition.y);
            Vector2 pos;
            // maxHeightIndex is the larger of the two heights, and it caps the height at the exit
            // point to half of it.
            var maxHeightIndex = startHeightIndex <= endHeightIndex ? endHeightIndex : startHeightIndex;
            Debug.Log(fieldOutPos);
            bool isPost = false;
            // An exit within 5 units of a post's x counts as a post hit. Otherwise the path is
            // followed from the ball toward endPoint to the first line it crosses: a side border,
            // the bottom border or the ad-board line.
            if (Math.Abs(postMinX - fieldOutPos.x) < 5)
            {
                pos = new Vector2(postMinX, _topBorder);
                isPost = true;
            }
            else if (Math.Abs(postMaxX - fieldOutPos.x) < 5)
            {
                pos = new Vector2(postMaxX, _topBorder);
                isPost = true;
            }
            else
            {
                pos = startPos + (endPoint - startPos) * Math.Min(((endPoint.x < startPos.x ? _leftBorder : _rightBorder) - startPos.x) / (endPoint.x - startPos.x),
                   ((endPoint.y < startPos.y ? _botBorder : _adBanner) - startPos.y) / (endPoint.y - startPos.y));
            }

            // The animation time is the full leg time scaled by the share of the leg travelled
            // before the exit. The height there is interpolated, then limited to half the peak.
            var newDur = duration * Vector2.Distance(startPos, pos) / Vector2.Distance(startPos, endPoint);
            var exitHeight = (int)Mathf.Lerp(startHeightIndex, endHeightIndex, newDur / duration);
            _ball.DoKickWithHeight(pos, startHeightIndex, Mathf.Clamp(exitHeight, 0, maxHeightIndex / 2), newDur);
            DOVirtual.DelayedCall(newDur, () =>
            {
                if (isPost)
                {
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GoalPostHit);

                }
                else
                {
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallPanelHit);
                }
                DelayedFinish();
                int bounceDistance = 30;
                // The rebound points toward a spot reached by continuing in x while returning to
                // the start y, which mirrors the shot off the line. The ball then travels 30 units
                // over 1 s.
                var difX = pos.x - startPos.x;
                var bouncePos = VectorUtils.PointByAngleAndDistance(
                     _ball.RectTransform.anchoredPosition, VectorUtils.TwoPointsAngle(pos, new Vector2(pos.x + difX, startPos.y)), bounceDistance);
                _ball.MoveToCallback(bouncePos, 1f, () => {
                    _ball.StopAnimation();
                }, Ease.Linear);
                _ball.DoScaleByHeight(exitHeight, 0, 0.3f);
            }).Play();
        }

        private void OponentKick(PlayerMiniGameComponent player, float dur, float delay)
        {
            {
                Debug.Log("oponentKick");
                // A header or a kick, timed to land 0.2 s before the ball reaches the player.
                player.PlayAnimation(MathUtil.random(0, 1) != 0 ? PlayerAnimations.Head : PlayerAnimations.Kick, player.CurrentDirection, delay + dur - 0.2f);
                // The ball reaches the player dur seconds after the delay, and the player then
                // clears it with KickBallAway.
                DOVirtual.DelayedCall(delay, () =>
                {
                    _ball.MoveToCallback(player.RectTransform.anchoredPosition, dur, () =>
                    {
                        DelayedFinish();
                        KickBallAway(player);
                    }, Ease.Linear);
                }).Play();
            }
        }
        /// <summary>
        /// The net animation is chosen from the x in _netPositionsX closest to the ball, with ties
        /// going to the earlier entry. For example, x = 20 is closest to 30, which is index 1, so
        /// "1" plays. The ball flies to the net line, then drifts to the top border over 3 s while
        /// its scale pulses.
        /// </summary>
        protected virtual void ScoreGoal(Vector2 position, float dur, float delay, int heightIndex)
        {
            Debug.Log("goal");
            DOVirtual.DelayedCall(delay, () =>
            {
                var seq = DOTween.Sequence();
                float netIndex = _netPositionsX.Aggregate((x1, x2) => Mathf.Abs(x1 - position.x) > Mathf.Abs(x2 - position.x)
                   ? x2 : x1);
                netIndex = ArrayUtils.IndexOf(_netPositionsX, netIndex);
                seq.AppendInterval(dur).AppendCallback(() =>
                {
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallNetHit);
                    _net.Play(netIndex.ToString());
                    DelayedFinish();
                    _ball.MoveToCallback(new Vector2(position.x, _topBorder), 3f, () =>
                    {
                        _ball.StopAnimation();
                    }, Ease.Linear);
                    float[] scales = { 1f, 1.5f, 1f, 1.5f, 1f };
                    float[] heights = { 0f, 5, 0, 5f, 0 };
                    _ball.DoScaleSeq(scales, heights, 2f);
                }).Play();
                _ball.DoKickWithHeight(new Vector2(position.x, _netPositionY), heightIndex, 0,  dur);
            }, false).Play();

        }


        /// <summary>
        /// This returns the first opponent, in list order, closer than the configured catch
        /// distance, or null when none is.
        /// </summary>
        private PlayerMiniGameComponent CheckNearPlayers(Vector2 position)
        {
            foreach (var opponent in _oponentPlayers)
            {
                if (Vector2.Distance(opponent.RectTransform.anchoredPosition, position) <
                    AppConfig.Match.StaticGoalOponentDistanceCatch)
                {
                    return opponent;
                }
            }
            return null;
        }

        /// <summary>
        /// The goal area is open at both ends: x strictly between -70 and 70 and y strictly between
        /// 924 and 974.
        /// </summary>
        protected virtual bool CheckGoal(Vector2 position)
        {
            return position.x > _goalkeeperLeft && position.x < _goalkeeperRight && position.y > _netPositionMinY &&
                position.y < _netPositionY;
        }

        protected virtual bool CheckOutField(Vector2 position)
        {
            return position.x > _rightBorder || position.x < _leftBorder || position.y > _topBorder || position.y < _botBorder;
        }

        /// <summary>
        /// Power is the pointer's distance from the arrow, capped at 100 and scaled to 0 to 1, and
        /// it also sets the arrow length.
        /// </summary>
        private void SetArrowAngle(PointerEventData eventData)
        {
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(eventData.position);
            var localPoint = _field.InverseTransformPoint(worldPoint);
            var drag = VectorUtils.ToVector2(localPoint) - _arrow.anchoredPosition;
            ArrowPower = Mathf.Clamp(Vector2.Distance(localPoint, _arrow.anchoredPosition), 0, 100) / 100f;
            _arrow.sizeDelta = new Vector2(ArrowPower * 100, _arrow.sizeDelta.y);
            // Vector2.Angle is unsigned, so the sign comes from whether the pointer is below the
            // arrow. The extra 180° points the arrow opposite the drag, like a slingshot: dragging
            // straight down gives -90 + 180 = 90, which aims up.
            var sign = worldPoint.y < _arrow.transform.position.y ? -1 : 1;
            var angle = Vector2.Angle(Vector2.right, drag) * sign + 180;
            ArrowAngle = angle;
            _arrow.transform.eulerAngles = new Vector3(0, 0, angle);
        }
        private float ArrowAngle;
        private float ArrowPower;
        /// <summary>
        /// This plays the success or failure sound for the current IsGoal, then ends the round two
        /// seconds later. IsGoal must already be set when it is called.
        /// </summary>
        protected void DelayedFinish()
        {
            if (IsGoal)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.TrainingFinish);
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MiniGameFail);
            }
            DOVirtual.DelayedCall(2f, OnRoundEnd, false).Play();
        }

    }
}
