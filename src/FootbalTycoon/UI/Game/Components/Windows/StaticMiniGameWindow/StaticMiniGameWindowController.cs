/*
 * Runs a free-kick mini game inside a pop-up window. Applying the model sets up the pitch and
 * shows a ready prompt, and the Ready button then enables dragging. A drag aims an arrow whose
 * angle and power are written back into the model. Releasing it opens a close-up, and the
 * close-up's kick vector drives OnBallKicked. That method samples the ball's path in three phases
 * (rise, fall and roll) and hands the first hit (ally, opponent, goalkeeper, goal or boundary) to
 * a DOTween-timed outcome method. Each outcome sets IsGoal and ends in FinishMiniGame, which
 * raises OnFinished_Event.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow.Components;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using LinqTools;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow {
    /// <summary>
    /// Implements the drag interfaces itself, so the pointer events of the window's own object aim
    /// the shot.
    /// </summary>
    public class StaticMiniGameWindowController : PopUpWindowControllerWithModel<StaticMiniGameWindowModel>, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {

        //=======================================================//
        //                          EVENTS                       //
        //=======================================================//

        public event Action<StaticMiniGameWindowController> OnFinished_Event;

        /// <summary>
        /// Scene references assigned in the Inspector; the anchored positions of the ball,
        /// goalkeeper and players share the coordinate space used by the margins and goal bounds
        /// below.
        /// </summary>
        [SerializeField] protected GameObject _playerPrefab;
        [SerializeField] protected RectTransform _field;
        [SerializeField] protected Image _fieldImg;
        [SerializeField] protected Transform _holder;

        [SerializeField] protected GameObject _readyTutorial;
        [SerializeField] protected GameObject _readyInput;

        [SerializeField] protected Sprite[] _fieldSprites;

        [SerializeField] protected ExtendedButton MainClickerBtn;
        [SerializeField] protected ExtendedButton ReadyBtn;
        [SerializeField] protected PlayerMiniGameComponent _goalkeeper;
        [SerializeField] protected BallMiniGameComponent _ball;
        [SerializeField] protected Animator _net;
        [SerializeField] protected Animator _goalSign;
        [SerializeField] protected Animator _flashes;

        [SerializeField] protected RectTransform _arrow;
        [SerializeField] protected CloseUpComponent _closeUp;

        protected List<Transform> _layerObjects = new List<Transform>();

        protected RectTransform CachedRectTransform;

        /// <summary>
        /// Playable rectangle for the ball: x within ±471 and y from marginMinY (0 unless set
        /// elsewhere) to 923; CheckOutField treats anything outside as out of play.
        /// </summary>
        protected float marginMaxX = 471f;
        protected float marginMinX = -471f;
        protected float marginMinY;
        protected float marginMaxY = 923f;

        /// <summary>
        /// Goal mouth: CheckGoal needs x strictly between -70 and 70, and y strictly between
        /// _netPositionMinY and _netPositionY. The ±74 posts are matched within 5 units by
        /// OutField.
        /// </summary>
        protected float _goalkeeperLeft = -70f;
        protected float _goalkeeperRight = 70f;
        protected float _goalLineY = 912f;
        protected float _goalLineMaxY = 988f;
        protected float postMinX = -74f;
        protected float postMaxX = 74f;

        /// <summary>
        /// Five net target x values; a slot's index (0 to 4) is also the name of the net Animator
        /// state played on a goal, and indices 0 to 2 lie on the positive-x side.
        /// </summary>
        protected float[] _netPositionsX = { 60f, 30f, 0f, -30f, -60f };
        protected float _netPositionY = 974f;
        protected float _netPositionMinY = 924f;

        /// <summary>
        /// Goalkeeper save thresholds on horizontal distance: over 20 is a diving save, under 10 is
        /// a catch, 10 to 20 is a side save; the Diff values are where the ball ends up relative to
        /// the keeper.
        /// </summary>
        protected float _goalkeeperCloseDistance = 20f;
        protected float _goalkeeperBallDiffX = 30f;
        protected float _goalkeeperBallCloseDiffX = 15f;
        protected float _goalkeeperBallDiffY = 20f;
        protected float _goalkeeperBallCloseDiffY = 7f;

        /// <summary>
        /// Box around the goal; a shot whose end point falls inside it makes the goalkeeper run to
        /// meet it in KickNoTarget.
        /// </summary>
        protected float _goalkeeperRunLeft = -120f;
        protected float _goalkeeperRunRight = 120f;
        protected float _goalkeeperRunTop = 760f;
        protected float _goalkeeperRunBot = 924f;

        /// <summary>
        /// Fraction of the mid-to-end flight distance that the ball rolls on after landing.
        /// </summary>
        private float _rollCoef = 0.7f;

        protected List<PlayerMiniGameComponent> _playerPlayers = new List<PlayerMiniGameComponent>();
        protected List<PlayerMiniGameComponent> _oponentPlayers = new List<PlayerMiniGameComponent>();

        /// <summary>
        /// _isStart is set by the Ready button, _isDragging by the start of a drag, and _isArrowSet
        /// once the aim is locked; together they let only one aim and one kick happen.
        /// </summary>
        protected bool _isArrowSet;
        protected bool _isStart;
        protected bool _isDragging;
        public bool IsGoal;

        private string snowParticlePath = "Game/Components/MiniGames/Particles/SnowParticle";
        private string confettiParticlePath = "Game/Components/MiniGames/Particles/ConfettiExplodeParticle";

        /// <summary>
        /// The empty override gives the Android back button no effect in this window.
        /// </summary>
        protected override void OnAndroidBackButtonDown() {
        }

        protected override void OnPopUpWindowModelApplied(StaticMiniGameWindowModel model) {
            base.OnPopUpWindowModelApplied(model);

            if (model == null) { return; }

            // The window's own rect is cached for SetFieldPosition, which clamps against its size.
            CachedRectTransform = GetComponent<RectTransform>();

            _fieldImg.sprite = _fieldSprites[model.FieldIndex];
            _readyTutorial.SetActive(true);
            _readyInput.gameObject.SetActive(true);
            IsGoal = false;

            // Each model application adds these three transforms to the depth-sorted set that
            // Update reorders every frame.
            _layerObjects.Add(_ball.transform);
            _layerObjects.Add(_net.transform);
            _layerObjects.Add(_goalkeeper.transform);

            // The arrow starts with zero width so it is invisible until a drag gives it power.
            _arrow.sizeDelta = new Vector2(0, _arrow.sizeDelta.y);

            _goalkeeper.transform.localPosition = new Vector2(0, _goalLineY);

            if(PopUpWindowModel.Snow) {
                // The snow is created under the goal sign to take its position, then moved under
                // the window; assigning parent keeps its world placement.
                GameObject particle = Instantiate(Resources.Load(snowParticlePath) as GameObject, _goalSign.transform);
                particle.transform.localScale = Vector3.one;
                particle.transform.parent = transform;
            }

            // The Ready listener is attached only after half a second, so the button cannot start
            // the game before then.
            DOVirtual.DelayedCall(0.5f, () => {
                SoundManager.Instance.PlayEffect(SoundEffect.ShootToScore);
                ReadyBtn.PointerUp.AddListener(OnReadyClickerBtnClicked_Handler);
            }).Play();
        }

        protected override void OnPopUpWindowModelChanged(StaticMiniGameWindowModel model) {
        }

        /// <summary>
        /// Removes all Ready listeners so a second press does nothing, then opens the drag handlers
        /// through _isStart.
        /// </summary>
        protected virtual void OnReadyClickerBtnClicked_Handler() {
            SoundManager.Instance.PlayEffect(SoundEffect.Whistle);
            ReadyBtn.PointerUp.RemoveAllListeners();
            _readyInput.gameObject.SetActive(false);
            _readyTutorial.SetActive(false);
            _isStart = true;
        }

        /// <summary>
        /// Keeps the pitch covering the window: x is clamped to half the width difference either
        /// way, y between minus the height difference and 0. With a pitch 1200 wide in a window
        /// 1080 wide, x stays within ±60.
        /// </summary>
        protected virtual void SetFieldPosition(Vector2 newPos) {
            float newX = Mathf.Clamp(newPos.x, -(_field.rect.width - CachedRectTransform.rect.width) / 2, (_field.rect.width - CachedRectTransform.rect.width) / 2);
            float newY = Mathf.Clamp(newPos.y, -(_field.rect.height - CachedRectTransform.rect.height) ,0);
            _field.anchoredPosition = new Vector2(newX, newY);
        }

        /// <summary>
        /// Sorts the ball, net and goalkeeper by y, highest first. The rank becomes the sibling
        /// index, so objects lower on the pitch are drawn later and appear in front.
        /// </summary>
        private void Update() {
            var sorted =_layerObjects.OrderByDescending(x => x.localPosition.y);

            foreach(Transform item in sorted) {
                item.SetSiblingIndex(sorted.IndexOf(item));
            }
        }

        public void OnInitializePotentialDrag(PointerEventData eventData) {
            // Turns off the drag threshold so OnBeginDrag fires on the first pointer movement.
            eventData.useDragThreshold = false;
        }

        public void OnBeginDrag(PointerEventData eventData) {
            if (!_isStart) { return; }
            if (_isArrowSet) { return; }
            _isDragging = true;
            SetArrowAngle(eventData);
        }
        
        public void OnDrag(PointerEventData eventData) {
            if (!_isStart) { return; }
            if (!_isDragging || _isArrowSet) { return; }
            SetArrowAngle(eventData);
        }

        /// <summary>
        /// Locks the aim only for a drag that began after Ready; the final pointer position sets
        /// the stored angle and power before the close-up is shown and its kick event subscribed.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) {
            if (!_isStart) { return; }
            if (!_isDragging || _isArrowSet) { return; }

            _isDragging = false;
            _isArrowSet = true;
            _arrow.gameObject.SetActive(false);

            SetArrowAngle(eventData);

            _closeUp.Show(PopUpWindowModel.FieldIndex);
            _closeUp.BallKick += OnBallKicked;
        }

        /// <summary>
        /// Unsubscribes first so a repeated BallKick event cannot start a second shot.
        /// </summary>
        protected virtual void OnBallKicked(Vector2 kick) {
            _closeUp.BallKick -= OnBallKicked;
            Vector2 startPoint = _ball.RectTransform.localPosition;
            // The flight is split into two halves of power × max distance / 2 each. The first half
            // follows the arrow angle, and the second bends by kick.x × the max rotation.
            Vector2 midPoint = VectorUtils.PointByAngleAndDistance(startPoint, PopUpWindowModel.ArrowAngle, PopUpWindowModel.ArrowPower * AppConfig.Match.StaticGoalMaxKickDistance / 2);
            Vector2 endPoint = VectorUtils.PointByAngleAndDistance(midPoint, PopUpWindowModel.ArrowAngle + kick.x * AppConfig.Match.StaticGoalMaxKickRotation, PopUpWindowModel.ArrowPower * AppConfig.Match.StaticGoalMaxKickDistance / 2);

            int startHeightIndex = 0;
            int mult = 10;
            // Only a negative kick.y lifts the ball. For example, -0.45 × 10 gives -4.5, which
            // truncates to -4 and becomes height index 4; zero or positive values keep a ground
            // shot at index 0.
            if (kick.y < 0) {
                startHeightIndex = (int)(kick.y * mult) * -1;
            }

            // Each half lasts dur / 2 = 0.4 s and is sampled at 11 points. Sample j is reached
            // after 0.04 × j s, the time handed to the outcome methods.
            float dur = 0.8f;
            for (int j = 0; j <= mult; j++) {
                Vector2 pos = Vector2.Lerp(startPoint, midPoint, 1f / mult * j);
                // The condition reduces to j + startHeightIndex > 12, true when the ball is high
                // enough to clear players. At index 4 only samples 9 and 10 qualify, at index 0
                // none do, and those samples only test for leaving the pitch.
                if (j - mult + startHeightIndex - mult / 5 > 0) {
                    if (CheckOutField(pos)) {
                        Debug.Log(pos);
                        Debug.Log("Field");
                        OutField(pos, midPoint, 0, startHeightIndex, dur / 2);
                        IsGoal = false;
                        return;
                    }
                } else {
                    // Low samples check a nearby player first, then the goal, then the boundary;
                    // the first hit decides the outcome and ends the method.
                    PlayerMiniGameComponent nearPlayer = CheckNearPlayers(pos);
                    if(nearPlayer!=null) {
                        if (_oponentPlayers.Contains(nearPlayer)) {
                            IsGoal = false;
                            OponentKick(nearPlayer, dur * j / (2 * mult), 0);
                        }
                        if(nearPlayer==_goalkeeper) {
                            IsGoal = false;
                            GoalkeeperKick(nearPlayer, dur * j / (2 * mult), 0, pos);
                        }
                        if (_playerPlayers.Contains(nearPlayer)) {
                            IsGoal = true;
                            AllyKick(nearPlayer, dur * j / (2 * mult), 0);
                        }
                        return;
                    }
                    if (CheckGoal(pos)) {
                        IsGoal = true;
                        ScoreGoal(pos, dur * j / (2 * mult), 0, 0);
                        return;
                    }
                    if (CheckOutField(pos)) {
                        Debug.Log(pos);
                        Debug.Log("Field");
                        OutField(pos, midPoint, 0, startHeightIndex, dur / 2);
                        IsGoal = false;
                        return;
                    }
                }
            }
            // No first-half hit, so the ball flies to the midpoint while rising from height 0 to
            // startHeightIndex.
            _ball.DoKickWithHeight(midPoint, 0, startHeightIndex, dur / 2);

            for (int i = 0; i <= mult; i++) {
                Vector2 curPos = Vector2.Lerp(midPoint, endPoint, 1f / mult * i);
                // In the second half the ball descends: the sample counts as airborne while i + 2
                // < startHeightIndex. At index 4 that is samples 0 and 1, and later samples can
                // hit players or the goal.
                if (i + mult / 5 < startHeightIndex) {
                    if (CheckOutField(curPos)) {
                        Debug.Log("Field");
                        // The out-of-play animation is delayed by a half because the ball is still
                        // flying to the midpoint.
                        DOVirtual.DelayedCall(dur / 2, () => {
                            OutField(curPos, endPoint, startHeightIndex, 0, dur / 2);
                        }, true).Play();
                        IsGoal = false;
                        return;
                    }
                } else {
                    PlayerMiniGameComponent nearPlayer = CheckNearPlayers(curPos);
                    if (nearPlayer != null) {
                        if (_oponentPlayers.Contains(nearPlayer)) {
                            IsGoal = false;
                            // Second-half outcomes pass dur / 2 as a delay, so they begin once the
                            // first half has finished.
                            OponentKick(nearPlayer, dur * i / (2 * mult), dur / 2);
                        }
                        if (nearPlayer == _goalkeeper) {
                            IsGoal = false;
                            GoalkeeperKick(nearPlayer, dur * i / (2 * mult), dur / 2, curPos);
                        }
                        if (_playerPlayers.Contains(nearPlayer)) {
                            IsGoal = true;
                            AllyKick(nearPlayer, dur * i / (2 * mult), dur / 2);
                        }
                        return;
                    }
                    if (CheckGoal(curPos)) {
                        IsGoal = true;
                        ScoreGoal(curPos, dur * i / (2 * mult), dur / 2, startHeightIndex);
                        return;
                    }
                    if (CheckOutField(curPos)) {
                        Debug.Log("Field");
                        DOVirtual.DelayedCall(dur / 2, () => {
                            OutField(curPos, endPoint, startHeightIndex, 0, dur / 2);
                        }, true).Play();
                        IsGoal = false;
                        return;
                    }
                }

            }
            // Roll phase: the ball continues 0.7 × the mid-to-end distance in the same direction.
            // Only players are checked here; a goalkeeper hit matches neither branch and the loop
            // moves on.
            float rollDist = Vector2.Distance(midPoint, endPoint) * _rollCoef;
            Vector2 rollEndPoint = VectorUtils.PointByAngleAndDistance(endPoint, VectorUtils.TwoPointsAngle(midPoint, endPoint), rollDist);
            for (int k = 0; k <= mult; k++) {
                Vector2 curPos = Vector2.Lerp(endPoint, rollEndPoint, 1f / mult * k);
                PlayerMiniGameComponent nearPlayer = CheckNearPlayers(curPos);
                if (nearPlayer != null) {
                    Debug.Log(nearPlayer);
                    if (_oponentPlayers.Contains(nearPlayer)) {
                        IsGoal = false;
                        RollToPlayer(nearPlayer, midPoint, endPoint, Vector2.Lerp(midPoint,nearPlayer.RectTransform.anchoredPosition,0.9f), startHeightIndex, 0, dur / 2);
                        return;
                    }
                    if (_playerPlayers.Contains(nearPlayer)) {
                        IsGoal = true;
                        AllyKick(nearPlayer, dur / 2 + dur * k / (2 * mult), dur / 2);
                        return;
                    }
                }
            }
            // Nothing was hit, so the shot lands or is met by the goalkeeper, and the miss ends
            // after half a flight.
            KickNoTarget(midPoint, endPoint, startHeightIndex, 0, dur / 2);
            DOVirtual.DelayedCall(dur / 2, DelayedLoseFinish).Play();
        }

        /// <summary>
        /// Waits out the first half, flies the ball to endPoint, then rolls it to 90% of the way
        /// from the midpoint to the opponent. Bounce height and time grow with the height index: at
        /// index 4, jumpDist = 14 and dur = 1.56 s.
        /// </summary>
        protected virtual void RollToPlayer(PlayerMiniGameComponent player, Vector2 startPoint, Vector2 endPoint, Vector2 playerPoint, int startHeightIndex, int endHeightIndex, float duration) {
            DOVirtual.DelayedCall(duration, () => {
                _ball.DoKickWithHeight(endPoint, startHeightIndex, endHeightIndex, duration);
                DOVirtual.DelayedCall(duration, () => {
                    DelayedLoseFinish();
                    float rollSpeedWithHeight = 0.7f;
                    float jumpDist = 5 * startHeightIndex * rollSpeedWithHeight;
                    float dur = 1 + 0.2f * startHeightIndex * rollSpeedWithHeight;
                    _ball.MoveToBounce(playerPoint, 2, jumpDist, dur, Ease.OutQuad, () => _ball.StopAnimation());
                }, true).Play();
            }, true).Play();
        }

        protected virtual void KickNoTarget(Vector2 startPoint, Vector2 endPoint, int startHeightIndex, int endHeightIndex, float duration) {
            // The goalkeeper starts at once and takes 7/4 of a half (0.7 s at 0.4 s) to cover 90%
            // of the distance to the landing point. His dive side follows startPoint relative to
            // him.
            bool isGoalkeeperRun = IsGoalkeeperRun(endPoint);
            if (isGoalkeeperRun) {
                _goalkeeper.MoveTo(Vector2.Lerp(_goalkeeper.RectTransform.anchoredPosition, endPoint, 0.9f), (duration * 7 / 4), true);
                _goalkeeper.PlayAnimation(startPoint.x > _goalkeeper.RectTransform.anchoredPosition.x ? PlayerAnimations.SaveRight : PlayerAnimations.SaveLeft, startPoint, duration * 7 / 4);
            }
            DOVirtual.DelayedCall(duration, () => {
                _ball.DoKickWithHeight(endPoint, startHeightIndex, endHeightIndex, duration);
                DOVirtual.DelayedCall(duration, () => {
                    // After landing, either the goalkeeper clears the ball or it rolls 0.7 of the
                    // flight distance along the flight direction from where it lies.
                    if (isGoalkeeperRun) {
                        KickBallAway(_goalkeeper);
                    } else {
                        float rollDist = Vector2.Distance(startPoint, endPoint) * _rollCoef;
                        float rollSpeedWithHeight = 0.7f;
                        float jumpDist = 5 * startHeightIndex * rollSpeedWithHeight;
                        float dur = 1 + 0.2f * startHeightIndex * rollSpeedWithHeight;
                        Vector2 rollPoint = VectorUtils.PointByAngleAndDistance(_ball.RectTransform.anchoredPosition, VectorUtils.TwoPointsAngle(startPoint, endPoint), rollDist);
                        _ball.MoveToBounce(rollPoint, 2, jumpDist, dur, Ease.OutQuad, ()=>_ball.StopAnimation());
                    }
                }, true).Play();
            }, true).Play();
        }

        protected virtual void OutField(Vector2 fieldOutPos, Vector2 endPoint, int startHeightIndex, int endHeightIndex, float duration) {
            Vector2 startPos = new Vector2(_ball.RectTransform.anchoredPosition.x, _ball.RectTransform.anchoredPosition.y);
            Vector2 pos;
            // maxHeightIndex is the larger of the two height indices. The landing height below is
            // clamped to half of it.
            int maxHeightIndex = startHeightIndex <= endHeightIndex ? endHeightIndex : startHeightIndex;
            Debug.Log(fieldOutPos);

            bool isPost = false;

            // A boundary crossing within 5 units of a post's x counts as a post hit, and the ball
            // stops on the top margin at that post.
            if (Math.Abs(postMinX - fieldOutPos.x) < 5f) {
                pos = new Vector2(postMinX, marginMaxY);
                isPost = true;
            } else if (Math.Abs(postMaxX - fieldOutPos.x) < 5f) {
                pos = new Vector2(postMaxX, marginMaxY);
                isPost = true;
            } else {
                // Otherwise the path from the ball toward endPoint is followed to the first line it
                // crosses: a side margin, the bottom margin or _goalLineMaxY behind the goal.
                pos = startPos + (endPoint - startPos) * Math.Min(((endPoint.x < startPos.x ? marginMinX : marginMaxX) - startPos.x) / (endPoint.x - startPos.x), ((endPoint.y < startPos.y ? marginMinY : _goalLineMaxY) - startPos.y) / (endPoint.y - startPos.y));
            }

            // The time is the share of the planned distance actually travelled, so the ball keeps
            // its speed up to the boundary.
            float dur = duration * Vector2.Distance(startPos, pos) / Vector2.Distance(startPos, endPoint);

            // The height reached there is interpolated and truncated, then capped at half the
            // larger index. Going from 0 to 4 and stopping halfway gives 2, which the cap of 2
            // allows.
            int stopHeightIndex = (int)Mathf.Lerp(startHeightIndex, endHeightIndex, dur / duration);

            _ball.DoKickWithHeight(pos, startHeightIndex, Mathf.Clamp(stopHeightIndex, 0, maxHeightIndex/2), dur);
            DOVirtual.DelayedCall(dur, () => {
                if(isPost) {
                    SoundManager.Instance.PlayEffect(SoundEffect.GoalPostHit);
                }
                else {
                    SoundManager.Instance.PlayEffect(SoundEffect.BallPanelHit);
                }
                DelayedLoseFinish();
                int bounceDistance = 30;
                float difX = pos.x - startPos.x;
                // The rebound goes 30 units with the same horizontal direction and the vertical
                // direction reversed, a bounce off the line it hit, while the height shrinks to 0
                // over 0.3 s.
                Vector2 bouncePos = VectorUtils.PointByAngleAndDistance(_ball.RectTransform.anchoredPosition, VectorUtils.TwoPointsAngle(pos, new Vector2(pos.x + difX,startPos.y)), bounceDistance);
                _ball.MoveToCallback(bouncePos, 1, () => _ball.StopAnimation());
                _ball.DoScaleByHeight(stopHeightIndex, 0, 0.3f);
            }, true).Play();
        }

        protected virtual void OponentKick(PlayerMiniGameComponent player, float dur, float delay) {
            Debug.Log("oponentKick");
            // The shooting animation is timed to end 0.2 s before the ball arrives; after the
            // delay the ball travels to the opponent, who clears it.
            player.PlayAnimation(MathUtil.random(0, 1) != 0 ? PlayerAnimations.ShootLeft : PlayerAnimations.ShootRight, player.CurrentDirection ,delay + dur - 0.2f);
            DOVirtual.DelayedCall(delay, () => {
                _ball.MoveToCallback(player.RectTransform.anchoredPosition, dur, () => {
                    DelayedLoseFinish();
                    KickBallAway(player);
                });
            }, true).Play();
        }

        protected virtual void GoalkeeperKick(PlayerMiniGameComponent player, float dur, float delay, Vector2 ballPos) {
            Debug.Log("goalkeeperKick");
            // Only the horizontal gap picks the save. For example, a gap of 12 is neither over 20
            // nor under 10, so it is a side save; a gap of exactly 20 also lands in the side-save
            // branch.
            float dist = Math.Abs(player.RectTransform.anchoredPosition.x - ballPos.x);
            Debug.Log(dist);
            Vector2 ballMovePos;
            bool isCatch = false;
            if (dist>_goalkeeperCloseDistance) {
                player.PlayAnimation(ballPos.x > player.RectTransform.anchoredPosition.x ? PlayerAnimations.SaveCenterRight : PlayerAnimations.SaveCenterLeft, player.CurrentDirection, delay + dur - 0.3f);
                ballMovePos = new Vector2(player.RectTransform.anchoredPosition.x + _goalkeeperBallDiffX * (ballPos.x > player.RectTransform.anchoredPosition.x ? 1 : -1), player.RectTransform.anchoredPosition.y + _goalkeeperBallDiffY);
            } else if (dist < _goalkeeperCloseDistance / 2) {
                player.PlayAnimation(PlayerAnimations.SaveCenter, player.CurrentDirection, delay + dur - 0.3f);
                // On a catch the ball settles just beside the goalkeeper, stays there and is not
                // cleared.
                ballMovePos = new Vector2(player.RectTransform.anchoredPosition.x - 5, player.RectTransform.anchoredPosition.y - 1);
                isCatch = true;
            } else {
                player.PlayAnimation(ballPos.x > player.RectTransform.anchoredPosition.x ? PlayerAnimations.SaveRight : PlayerAnimations.SaveLeft, player.CurrentDirection, delay + dur - 0.3f);
                ballMovePos = new Vector2(player.RectTransform.anchoredPosition.x + _goalkeeperBallCloseDiffX * (ballPos.x > player.RectTransform.anchoredPosition.x ? 1 : -1), player.RectTransform.anchoredPosition.y + _goalkeeperBallCloseDiffY);
            }
            DOVirtual.DelayedCall(delay, () => {
                _ball.MoveToCallback(ballMovePos, dur, () => {
                    DelayedLoseFinish();
                    if (isCatch) {
                        _ball.StopAnimation();
                        _ball.StopMovement();
                    } else {
                        KickBallAway(player);
                    }
                });
                if(isCatch) {
                    _ball.ScaleTo(1, _goalkeeperBallCloseDiffY, dur);
                }
            }, true).Play();
        }

        /// <summary>
        /// The ball first travels linearly to the ally, who then volleys it into a random net slot
        /// at 500 units per second. A distance of 250 gives a 0.5 s flight.
        /// </summary>
        protected virtual void AllyKick(PlayerMiniGameComponent player, float dur, float delay) {
            Debug.Log("allyKick");
            float flightBallSpeed = 500;
            player.PlayAnimation(MathUtil.random(0, 1) != 0 ? PlayerAnimations.ShootLeft : PlayerAnimations.ShootRight, player.CurrentDirection, delay + dur - 0.2f);
            DOVirtual.DelayedCall(delay, () => {
                _ball.MoveToCallback(player.RectTransform.anchoredPosition, dur, () => {
                    SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                    _flashes.Play("GoalFlash");
                    int netIndex = MathUtil.random(0, _netPositionsX.Length-1);
                    Vector2 netPosition = new Vector2(_netPositionsX[netIndex], _netPositionY);
                    float flightTime = Vector2.Distance(_ball.RectTransform.anchoredPosition, netPosition) / flightBallSpeed;
                    _ball.MoveTo(netPosition, flightTime);
                    Sequence seq = DOTween.Sequence();
                    // At half the flight the ally idles and the goalkeeper dives toward the slot's
                    // side. On arrival the net shakes, the ball drops to the top margin with two
                    // small bounces, and the celebration starts.
                    seq.AppendInterval(flightTime / 2).AppendCallback(() => {
                        player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                        _goalkeeper.PlayAnimation(netIndex <= 2 ? PlayerAnimations.SaveCenterRight : PlayerAnimations.SaveCenterLeft, _goalkeeper.CurrentDirection);
                    })
                        .AppendInterval(flightTime / 2)
                        .AppendCallback(() => {
                            PlayGoalkeeperUpset(netIndex>2, UnityEngine.Random.Range(0, 2));
                            SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                            _net.Play(netIndex.ToString());
                            _ball.MoveToCallback(new Vector2(netPosition.x, marginMaxY), 3, () => {
                                _ball.StopAnimation();
                            });
                            float[] scales = { 1, 1.5f, 1, 1.5f, 1 };
                            float[] heights = { 0, 5f, 0, 5f, 0f };
                            _ball.DoScaleSeq(scales, heights, 2);
                            GoalCelebration();
                        }).Play();
                }, Ease.Linear);
            }).Play();
           
        }

        protected virtual void ScoreGoal(Vector2 position, float dur, float delay, int heightIndex) {
            Debug.Log("goal");
            DOVirtual.DelayedCall(delay, () => {
                _flashes.Play("GoalFlash");
                Sequence seq = DOTween.Sequence();
                // Picks the net slot nearest to the ball's x, keeping the earlier slot on a tie; x
                // = 40 is nearest 30, which is index 1. The index is stored as a float and its
                // text names the net animation state.
                float netIndex = _netPositionsX.Aggregate((x1, x2) => Mathf.Abs(x1 - position.x) > Mathf.Abs(x2 - position.x) ? x2 : x1);
                netIndex = ArrayUtils.IndexOf(_netPositionsX, netIndex);
                seq.AppendInterval(dur/2)
                    .AppendCallback(() => {
                        _goalkeeper.PlayAnimation(netIndex > 2 ? PlayerAnimations.SaveCenterLeft : PlayerAnimations.SaveCenterRight, _goalkeeper.CurrentDirection);
                    }).AppendInterval(dur/2)
                    .AppendCallback(() => {
                        PlayGoalkeeperUpset(netIndex > 2, UnityEngine.Random.Range(0, 2));
                        SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                        _net.Play(netIndex.ToString());
                        GoalCelebration();
                        _ball.MoveToCallback(new Vector2(position.x, marginMaxY), 3, () => {
                            _ball.StopAnimation();
                        });
                        float[] scales = { 1, 1.5f, 1, 1.5f, 1 };
                        float[] heights = { 0, 5f, 0, 5f, 0f };
                        _ball.DoScaleSeq(scales, heights, 2);
                    }).Play();
                // The ball flies into the net while descending to height 0 during the same dur.
                // The sequence above dives the goalkeeper at its midpoint and plays the net and
                // celebration at its end.
                _ball.DoKickWithHeight(new Vector2(position.x, _netPositionY), heightIndex, 0, dur);
            }).Play();
        }

        /// <summary>
        /// Allies are checked before opponents and the goalkeeper last, each against its own
        /// AppConfig radius. The first match in list order wins, so an ally takes precedence when
        /// both are close.
        /// </summary>
        private PlayerMiniGameComponent CheckNearPlayers(Vector2 position) {
            foreach (var item in _playerPlayers) {
                if (Vector2.Distance(item.RectTransform.anchoredPosition, position) < AppConfig.Match.StaticGoalPlayerDistanceCatch) {
                    return item;
                }
            }

            foreach (var item in _oponentPlayers) {
                if (Vector2.Distance(item.RectTransform.anchoredPosition, position) < AppConfig.Match.StaticGoalOponentDistanceCatch) {
                    return item;
                }

            }
            Debug.Log(Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition, position));
            if (Vector2.Distance(_goalkeeper.RectTransform.anchoredPosition, position) < AppConfig.Match.StaticGoalGoalkeeperDistanceCatch) {
                return _goalkeeper;
            }

            return null;
        }

        protected virtual bool CheckGoal(Vector2 position) {
            return position.x > _goalkeeperLeft && position.x < _goalkeeperRight && position.y > _netPositionMinY && position.y < _netPositionY;
        }

        /// <summary>
        /// Note that y above marginMaxY (923) counts as out, so a point past the goal line is out
        /// unless CheckGoal caught it first.
        /// </summary>
        protected virtual bool CheckOutField(Vector2 position) {
            return (position.x > marginMaxX) || (position.x < marginMinX) || (position.y > marginMaxY) || (position.y < marginMinY);
        }

        protected virtual bool IsGoalkeeperRun(Vector2 position) {
            return position.x > _goalkeeperRunLeft && position.x < _goalkeeperRunRight && position.y > _goalkeeperRunTop && position.y < _goalkeeperRunBot;
        }

        private void SetArrowAngle(PointerEventData eventData) {
            // The pointer is converted through the main camera into pitch space. Power is the
            // distance from the arrow clamped to 100 and scaled to 0 to 1, and it also sets the
            // arrow's width.
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(eventData.position);
            Vector3 localPos = _field.InverseTransformPoint(worldPos);
            Vector2 vector = localPos.ToVector2() - _arrow.anchoredPosition;
            PopUpWindowModel.ArrowPower = Mathf.Clamp(Vector2.Distance(localPos, _arrow.anchoredPosition), 0, 100) / 100;
            _arrow.sizeDelta = new Vector2(PopUpWindowModel.ArrowPower * 100, _arrow.sizeDelta.y);
            var signOfYDirection = worldPos.y < _arrow.position.y ? -1 : 1;
            // Adding 180° points the arrow away from the pointer, like a slingshot. Dragging
            // straight below the arrow gives -90 + 180 = 90, so the shot aims up the pitch toward
            // the goal.
            var angleToDir = (Vector2.Angle(Vector2.right, vector) * signOfYDirection) + 180;
            PopUpWindowModel.ArrowAngle = angleToDir;
            _arrow.transform.eulerAngles = new Vector3(0, 0, angleToDir);
        }

        protected virtual void BallTackled() {
            _isArrowSet = true;
            DelayedLoseFinish();
            SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
        }

        protected virtual void KickBallAway(PlayerMiniGameComponent player) {
            int dist = 400;
            // CurrentDirection is treated as one of eight 45° steps; direction 2 gives 90°,
            // sending the ball 400 units straight up in y.
            float x = dist * Mathf.Cos((float)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            float y = dist * Mathf.Sin((float)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            Vector2 newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + x, _ball.RectTransform.anchoredPosition.y + y);
            Sequence seq = DOTween.Sequence();
            // The clearance waits 0.2 s. The goalkeeper keeps his save pose while other players
            // return to idle.
            seq.AppendInterval(0.2f).AppendCallback(() => {
                player.StopMovement();
                if(player != _goalkeeper) {
                    player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                }
                SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                _ball.MoveToBounce(newPos, 2, 50, 2, Ease.OutQuad);
            }).Play();
        }

        /// <summary>
        /// Only animType 0 or 1 plays anything, and the callers draw it with Random.Range(0, 2),
        /// which yields 0 or 1. A right-side goal plays the Left variant.
        /// </summary>
        protected virtual void PlayGoalkeeperUpset(bool isRight, int animType) {
            switch (animType) {
                case 0:
                    _goalkeeper.PlayAnimation(isRight ? PlayerAnimations.UpsetLeft : PlayerAnimations.UpsetRight, 0, true);
                    break;
                case 1:
                    _goalkeeper.PlayAnimation(isRight ? PlayerAnimations.UpsetDownLeft : PlayerAnimations.UpsetDownRight, 0, true);
                    break;
            }

        }

        /// <summary>
        /// The window finishes 6 s after a goal so the celebration can play out.
        /// </summary>
        protected virtual void GoalCelebration() {
            GameObject particle = Instantiate(Resources.Load(confettiParticlePath) as GameObject, transform);
            particle.transform.localScale = Vector3.one * 70;
            SoundManager.Instance.PlayEffect(SoundEffect.GoalCelebration);
            _goalSign.Play("Play");

            DOVirtual.DelayedCall(6f, FinishMiniGame).Play();
        }

        /// <summary>
        /// Plays the failure sounds and ends the game after 2 s; most miss outcomes call it when
        /// the ball stops or is taken.
        /// </summary>
        protected void DelayedLoseFinish() {
            SoundManager.Instance.PlayEffect(SoundEffect.MiniGameFail, 1);
            SoundManager.Instance.PlayEffect(SoundEffect.GoalMissCrowd, 1.5f);
            DOVirtual.DelayedCall(2, FinishMiniGame).Play();
        }

        protected void FinishMiniGame() {
            // IsGoal is read only here, so its value at the moment of finishing decides whether
            // the miss sound plays.
            if(!IsGoal) { SoundManager.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f); }
            OnFinished_Event.SafeInvoke(this);
        }
    }
}
