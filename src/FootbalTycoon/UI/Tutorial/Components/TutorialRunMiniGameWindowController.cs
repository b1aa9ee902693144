/*
 * Runs a scripted tutorial mini-game in four steps, counted by GoalCount, in which taps on the
 * pitch either send a player running with the ball or kick it at the net. OnPopUpStart fills a
 * pool of tap markers and starts the first round. Each round goes through NewRound, which calls
 * InitField to rebuild the player, ball, camera and tutorial text for the current step, then
 * NewRoundStart. Taps reach OnInitializePotentialDrag, which moves the player or kicks depending
 * on the step. DelayedFinish then calls OnRoundEnd two seconds later, and that either waits for
 * the next button, starts another round or finishes the mini-game after step four.
 */
using System;
using System.Collections.Generic;
using LinqTools;
using DG.Tweening;
using SyroLio.Core;
using FootbalTycoon.Models.Config;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Tutorial.Components
{
    public class TutorialRunMiniGameWindowController : TutorialMiniGameWindow, IInitializePotentialDragHandler,
        IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Reusable tap-marker images; OnPopUpStart pre-fills ten, and markers return here when
        /// faded out or when a round is reset.
        /// </summary>
        private Stack<Image> _targetPool = new Stack<Image>();
        [SerializeField] private Animator _explosion;
        [SerializeField] private GameObject _targetPrefab;
        [SerializeField] private GameObject _netHighlight;
        [SerializeField] private TextMeshProUGUI _nextText;
        [SerializeField] private ExtendedButton _nextButton;

        [SerializeField] private PlayerMiniGameComponent _player;

        /// <summary>
        /// Field bounds in the field's local space, used by CheckOutField; _botBorder is left at
        /// zero, so anything below y = 0 counts as out.
        /// </summary>
        private float _leftBorder = -471;
        private float _rightBorder = 471;
        private float _topBorder = 923;
        private float _botBorder;

        /// <summary>
        /// The goal mouth spans x from -72 to 72; CheckGoal and OutField use these limits rather
        /// than the goalkeeper itself.
        /// </summary>
        private float _goalkeeperLeft = -72;
        private float _goalkeeperRight = 72;
        private float _goalkeeperY = 912;

        private float _adBanner = 988;

        private float _ballDistance = 10.0f;
        private Vector2 _ballSpawnPos = new Vector2(0.0f, 550.0f);

        /// <summary>
        /// Net animation slots: ScoreGoal picks the entry nearest the shot's x and plays the
        /// animation named by that entry's index.
        /// </summary>
        private float[] _netPositionsX = new[] {60.0f, 30.0f, 0.0f, -30.0f, -60.0f};
        private float _netPositionY = 974;
        private float _netPositionMinY = 923;

        private float _goalkeeperSpeed;
        private float[] _oponentSpeeds;
        private float _oponentUpdate = 0.1f;
        private Image _target;
        private float _oponentCurrentDuration;
        private bool _isStart, _isEnd;
        private Tween _runEndTween;
        private Sequence _highlightSequence;

        private Vector2 DefencePosition;
        private Vector2 TargetPosition;
        /// <summary>
        /// Counts move taps made during the second step; it is only ever incremented, and that step
        /// needs it to reach two.
        /// </summary>
        int moveCount = 0;

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);
            // The pooled markers are parented to _holder and hidden until OnTouchMoveTo shows one
            // at a tap point.
            for (int i = 0; i < 10; i++)
            {
                var target = Instantiate(_targetPrefab, _holder).GetComponent<Image>();
                target.gameObject.SetActive(false);
                _targetPool.Push(target);
            }

            // Four scored steps end the tutorial: OnRoundEnd calls FinishMiniGame once GoalCount
            // reaches _maxSteps.
            _maxSteps = 4;
            _nextButton.PointerDown.AddListener(OnNextButtonClick);
            NewRound();
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            _nextButton.PointerDown.RemoveAllListeners();
        }

        /// <summary>
        /// Resets the pitch for the step given by GoalCount: it spawns a fresh player, places the
        /// ball in front of it, parks any marker and sets the tutorial text. Step 3 also starts an
        /// automatic run across the field.
        /// </summary>
        protected void InitField()
        {
            IsGoal = false;
            _isEnd = false;
            _highlightSequence.Kill();
            _netHighlight.SetActive(false);
            _ball.StopMovement();
            _ball.StopAnimation();
            if (_player != null)
            {
                // The old player is destroyed and dropped from _layerObjects so Update no longer
                // re-sorts a destroyed transform.
                Destroy(_player.gameObject);
                _layerObjects.Remove(_player.transform);
            }

            var player = Instantiate(_playerPrefab);
            _player = player.GetComponent<PlayerMiniGameComponent>();
            _player.transform.parent = _holder;
            _player.transform.localScale = Vector2.one;
            _player.Init(Color.white);

            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x,
                CachedRectTransform.rect.height / 2.0f - _ball.transform.localPosition.y));
            _player.transform.localPosition = _ballSpawnPos;
            _player.PlayAnimation(Enums.PlayerAnimations.Idle, Enums.PlayerAnimationDirection.Top,
                isWaitFinish: false);

            // Registering the player lets Update depth-sort it against the other layered objects
            // by y.
            _layerObjects.Add(player.transform);
            {
                // Ball sits _ballDistance above the player: (0, 550) gives (0, 560).
                var ballPosition = new Vector2(_ballSpawnPos.x, _ballSpawnPos.y + _ballDistance);
                _ball.RectTransform.anchoredPosition = ballPosition;
                if (_target != null)
                {
                    _target.gameObject.SetActive(false);
                    _targetPool.Push(_target);
                    _target = null;
                }

                // Centres the ball horizontally and puts it a third of the way up the window; with
                // a 1920-high rect and the ball at y 560, the field y offset is 640 - 560 = 80.
                _explosion.Play("Idle");
                SetFieldPosition(new Vector2(-_ball.transform.localPosition.x,
                    CachedRectTransform.rect.height / 3.0f - _ball.transform.localPosition.y));

                // Steps 0 to 2 place the bubble at the bottom with their own text; the next button
                // is hidden here and only OnRoundEnd shows it again.
                Tutorial.gameObject.SetActive(true);
                if (GoalCount == 0)
                {
                    Tutorial.anchoredPosition = _tutorBotPosition;
                    TutorialText.text = AppConfig.Texts.Tutorial.StepGame6;
                }

                _nextButton.gameObject.SetActive(false);

                if (GoalCount == 1)
                {
                    Tutorial.anchoredPosition = _tutorBotPosition;
                    TutorialText.text = AppConfig.Texts.Tutorial.StepGame7;
                }

                if (GoalCount == 2)
                {
                    Tutorial.anchoredPosition = _tutorBotPosition;
                    TutorialText.text = AppConfig.Texts.Tutorial.StepGame9;
                }

                // Step 3 is a timed run: the player starts at the left edge of the window at spawn
                // height and runs to the right edge, and the ball must be kicked into the goal
                // before the run ends.
                if (GoalCount == 3)
                {
                    Tutorial.anchoredPosition = _tutorBotPosition;
                    TutorialText.text = AppConfig.Texts.Tutorial.StepGame11;

                    Vector2 playerPosition = new Vector2(-CachedRectTransform.rect.width / 2f, _ballSpawnPos.y);
                    _player.transform.localPosition = playerPosition;
                    _player.PlayAnimation(Enums.PlayerAnimations.Idle, Enums.PlayerAnimationDirection.Top,
                        isWaitFinish: false);

                    ballPosition = new Vector2(playerPosition.x + _ballDistance, playerPosition.y);
                    _ball.RectTransform.anchoredPosition = ballPosition;
                    SetFieldPosition(new Vector2(-_ballSpawnPos.x,
                        CachedRectTransform.rect.height / 3.0f - _ballSpawnPos.y));

                    Vector2 runEndPosition = new Vector2(CachedRectTransform.rect.width / 2f, _ballSpawnPos.y);
                    // Run time is distance divided by OneOnOnePlayerSpeed, so the ball and the
                    // end-of-run timer below use the same speed and finish together.
                    _player.MoveTo(runEndPosition,
                        Vector2.Distance(runEndPosition, _player.RectTransform.anchoredPosition) /
                        AppConfig.Match.OneOnOnePlayerSpeed, false);

                    Vector2 ballMoveToPos =
                        CalculateBallMoveToPosition(_player.RectTransform.anchoredPosition, runEndPosition);
                    // Lerp with t = _ballDistance / distance keeps the ball exactly _ballDistance
                    // from the player toward ballMoveToPos; for a distance of 300, t = 10 / 300
                    // puts it 10 units ahead.
                    _ball.RectTransform.anchoredPosition = Vector2.Lerp(_player.RectTransform.anchoredPosition,
                        ballMoveToPos,
                        _ballDistance /
                        Vector2.Distance(ballMoveToPos, _player.RectTransform.anchoredPosition));
                    _ball.MoveWithRun(ballMoveToPos,
                        Vector2.Distance(ballMoveToPos, _ball.RectTransform.anchoredPosition) /
                        AppConfig.Match.OneOnOnePlayerSpeed);

                    // If no kick cancels this timer, the run ends with IsGoal false, so OnRoundEnd
                    // replays step 3; KickBall kills it so a shot is not cut short.
                    _runEndTween = DOVirtual.DelayedCall(
                            Vector2.Distance(runEndPosition, _player.RectTransform.anchoredPosition) /
                            AppConfig.Match.OneOnOnePlayerSpeed, () =>
                            {
                                _player.StopMovement();
                                _player.PlayAnimation(Enums.PlayerAnimations.Idle, _player.CurrentDirection,
                                    isWaitFinish: false);
                                _ball.StopMovement();
                                _ball.StopAnimation();
                                OnRoundEnd();
                            })
                        .Play();
                }
            }
        }

        private void OnNextButtonClick(PointerEventData eventData)
        {
            NewRound();
        }

        /// <summary>
        /// Virtual so a derived window can change how a round starts; the next button and
        /// OnRoundEnd both come back here.
        /// </summary>
        public virtual void NewRound()
        {
            InitField();
            NewRoundStart();
        }

        /// <summary>
        /// _isStart opens OnInitializePotentialDrag to taps; IsGoal is cleared again so a new round
        /// never starts already scored.
        /// </summary>
        public void NewRoundStart()
        {
            SoundManager.Instance.PlayEffect(SoundEffect.Whistle, false);

            _isStart = true;
            IsGoal = false;
        }

        /// <summary>
        /// Counts a goal, hides the bubble and chooses what follows. After the goals that reach
        /// step 2 or 3 it waits for the next button, which shows its own text. Any other result, a
        /// miss included, replays after 0.5 s. Reaching _maxSteps finishes the game.
        /// </summary>
        public void OnRoundEnd()
        {
            if (IsGoal)
                GoalCount++;

            Tutorial.gameObject.SetActive(false);
            if (GoalCount < _maxSteps)
            {
                if (IsGoal && GoalCount == 2)
                {
                    _nextButton.gameObject.SetActive(true);
                    _nextText.text = AppConfig.Texts.Tutorial.StepGame8;
                }
                else if (IsGoal && GoalCount == 3)
                {
                    _nextButton.gameObject.SetActive(true);
                    _nextText.text = AppConfig.Texts.Tutorial.StepGame10;
                }
                else
                    DOVirtual.DelayedCall(0.5f, NewRound).Play();
            }
            else
            {
                DOVirtual.DelayedCall(0.5f, FinishMiniGame).Play();
            }
        }

        /// <summary>
        /// Handles each tap as soon as the pointer goes down: turning off the drag threshold fires
        /// drag events without waiting for movement. Taps are ignored before NewRoundStart and
        /// after a kick sets _isEnd.
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
            if (!_isStart || _isEnd)
                return;

            // The screen point goes to world space through the main camera and then into _field
            // local space, the same space as the goal and border limits.
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(eventData.position);
            var localPoint = _field.InverseTransformPoint(worldPoint);

            // In this step, a tap inside the goal does nothing. Any other tap moves the player
            // there, and the first one counts as a scored step.
            if (GoalCount == 0) //Попадание в ворота с учебным действием
            {
                if (CheckGoal(localPoint))
                    return;

                OnTouchMoveTo(localPoint);
                // Taps made while the two-second DelayedFinish timer runs still move the player,
                // but IsGoal stops the step from finishing twice.
                if (!IsGoal)
                {
                    IsGoal = true;
                    DelayedFinish();
                }
            }

            // GoalCount only changes inside OnRoundEnd, which runs later, so at most one of these
            // step blocks handles a given tap.
            if (GoalCount == 1) //Попадание в ворота с учебным действием + случайным действием
            {
                if (CheckGoal(localPoint))
                    return;

                OnTouchMoveTo(localPoint);
                moveCount++;
                if (moveCount >= 2 && !IsGoal)
                {
                    IsGoal = true;
                    DelayedFinish();
                }
            }

            // In steps 2 and 3 only taps inside the goal do anything; they trigger a kick toward
            // the tapped point.
            if (GoalCount == 2) //Удар в ворота, забили гол
            {
                if (CheckGoal(localPoint))
                {
                    OnTouchGoal(localPoint);
                    return;
                }
            }

            if (GoalCount == 3) //Удар в ворота, не забили гол
            {
                if (CheckGoal(localPoint))
                {
                    OnTouchGoal(localPoint);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the kick effect at the tap and blinks the net highlight every 0.5 s with no end;
        /// InitField kills that sequence on the next round.
        /// </summary>
        private void OnTouchGoal(Vector3 localPoint)
        {
            _explosion.GetComponent<RectTransform>().anchoredPosition = localPoint.ToVector2();
            _explosion.Play("Kick");
            float delay = 0.5f;
            _highlightSequence = DOTween.Sequence();
            _highlightSequence.AppendCallback(() => { _netHighlight.SetActive(true); }).AppendInterval(delay)
                .AppendCallback(() => { _netHighlight.SetActive(false); }).AppendInterval(delay).SetLoops(-1).Play();
            KickBall(_ball.RectTransform.anchoredPosition, localPoint);
        }

        /// <summary>
        /// Moves the player and the ball it dribbles to a tapped point and shows a marker there.
        /// Any earlier marker fades out over 0.5 s before returning to the pool.
        /// </summary>
        private void OnTouchMoveTo(Vector3 localPoint)
        {
            if (_target != null)
            {
                // A local copy is captured because _target is reassigned below before the fade
                // completes.
                Image target = _target;
                _target.DOFade(0.0f, 0.5f).OnComplete(() =>
                {
                    target.gameObject.SetActive(false);
                    // White is restored so a reused marker does not come back fully transparent.
                    target.color = Color.white;
                    _targetPool.Push(target);
                }).Play();
            }

            // Killing the pending stop timer keeps an earlier run's callback from halting this new
            // run early.
            _runEndTween.Kill();
            // When the pool is empty an extra marker is created; it also returns to the pool when
            // it fades.
            var newTarget = _targetPool.Count > 0
                ? _targetPool.Pop()
                : Instantiate(_targetPrefab).GetComponent<Image>();
            newTarget.transform.parent = _holder;
            newTarget.transform.localScale = Vector2.one;
            newTarget.transform.localPosition = new Vector3(localPoint.x, localPoint.y, 0);
            newTarget.gameObject.SetActive(true);
            _target = newTarget;

            _player.StopMovement();
            _player.MoveTo(localPoint, Vector2.Distance(localPoint, _player.RectTransform.anchoredPosition) /
                                       AppConfig.Match.OneOnOnePlayerSpeed);

            Vector2 ballMoveToPos =
                CalculateBallMoveToPosition(_player.RectTransform.anchoredPosition, localPoint);
            _ball.RectTransform.anchoredPosition = Vector2.Lerp(_player.RectTransform.anchoredPosition, ballMoveToPos,
                _ballDistance / Vector2.Distance(ballMoveToPos, _player.RectTransform.anchoredPosition));
            _ball.MoveWithRun(ballMoveToPos,
                Vector2.Distance(ballMoveToPos, _ball.RectTransform.anchoredPosition) /
                AppConfig.Match.OneOnOnePlayerSpeed);

            // Only stops the movement at the target; unlike the step 3 run timer, it never ends
            // the round.
            _runEndTween = DOVirtual.DelayedCall(
                    Vector2.Distance(localPoint, _player.RectTransform.anchoredPosition) /
                    AppConfig.Match.OneOnOnePlayerSpeed, () =>
                    {
                        _player.StopMovement();
                        _player.PlayAnimation(Enums.PlayerAnimations.Idle, _player.CurrentDirection,
                            isWaitFinish: false);
                        _ball.StopMovement();
                        _ball.StopAnimation();
                    })
                .Play();
        }

        /// <summary>
        /// Returns the point the ball runs to, built from targetPosition, the angle between the two
        /// points and _ballDistance.
        /// </summary>
        private Vector2 CalculateBallMoveToPosition(Vector2 position, Vector2 targetPosition)
        {
            return VectorUtils.PointByAngleAndDistance(targetPosition,
                VectorUtils.TwoPointsAngle(position, targetPosition), _ballDistance);
        }

        /// <summary>
        /// These empty handlers make this object the drag target the event system looks for, which
        /// is what routes OnInitializePotentialDrag here.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Depth-sorts each frame: objects with higher y get lower sibling indices and are drawn
        /// first, so lower objects appear in front.
        /// </summary>
        private void Update()
        {
            var ordered = _layerObjects.OrderByDescending(x => x.localPosition.y);
            foreach (var item in ordered)
            {
                item.SetSiblingIndex(ordered.IndexOf(item));
            }

            // The field eases 15% of the way toward centring _cameraAnchor each frame, so the view
            // follows smoothly rather than snapping.
            if (_cameraAnchor)
                SetFieldPosition(Vector2.Lerp(_field.anchoredPosition,
                    new Vector2(-_cameraAnchor.anchoredPosition.x,
                        CachedRectTransform.rect.height / 2.0f - _cameraAnchor.anchoredPosition.y),
                    0.15f));
        }

        /// <summary>
        /// Blocks further taps, cancels any run timer and samples the straight shot at 21 evenly
        /// spaced points (t = i / 20). The first sample inside the goal scores, and the first one
        /// outside the field misses. Each result is timed by where it happens on the 0.8 s flight:
        /// a goal at i = 15 lands after 0.8 * 15 / 20 = 0.6 s.
        /// </summary>
        private void KickBall(Vector2 startPos, Vector2 endPos)
        {
            _isEnd = true;
            _runEndTween.Kill();
            _player.StopMovement();
            _player.PlayAnimation(Enums.PlayerAnimations.Kick, endPos, isWaitFinish: false);
            SoundManager.Instance.PlayEffect(SoundEffect.BallKick, false);

            var steps = 20;
            var duration = 0.8f;
            for (int i = 0; i <= steps; i++)
            {
                var nextPos = Vector2.Lerp(startPos, endPos, 1.0f / steps * i);
                // The goal test runs before the out-of-field test because the goal region lies
                // above _topBorder and would otherwise count as out.
                if (CheckGoal(nextPos))
                {
                    IsGoal = true;
                    ScoreGoal(endPos, duration * i / steps);
                    return;
                }

                if (CheckOutField(nextPos))
                {
                    OutField(nextPos, duration * i / steps);
                    IsGoal = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Flies the ball to the net line at the shot's x in dur seconds, then lets it drift back
        /// to the top border over 3 s with a bouncing scale. At impact it plays the net sound and
        /// net animation and starts the round's delayed finish.
        /// </summary>
        private void ScoreGoal(Vector2 position, float dur)
        {
            Debug.Log("goal");
            Sequence ballGoalSequence = DOTween.Sequence();
            // Picks the net slot nearest the shot; ties keep the earlier entry. For x = 40 the
            // distances are 20, 10, 40, 70 and 100, so 30 is chosen and the net plays animation
            // "1".
            float netIndex = _netPositionsX.Aggregate((x1, x2) =>
                    Mathf.Abs(x1 - position.x) > Mathf.Abs(x2 - position.x) ? x2 : x1);
            netIndex = ArrayUtils.IndexOf(_netPositionsX, netIndex);
            ballGoalSequence.AppendInterval(dur).AppendCallback(() =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit, false);
                _net.Play(netIndex.ToString());
                DelayedFinish();
            }).Play();

            _ball.MoveTo(new Vector2(position.x, _netPositionY), dur);
            DOVirtual.DelayedCall(dur, () =>
                    {
                        _ball.MoveToCallback(new Vector2(position.x, _topBorder), 3,
                            () => { _ball.StopAnimation(); }, Ease.Linear);
                        float[] scales = new[] {1.0f, 1.5f, 1.0f, 1.5f, 1.0f};
                        float[] heights = new[] {0.0f, 5.0f, 0.0f, 5.0f, 0.0f};
                        _ball.DoScaleSeq(scales, heights, 2f);
                    })
                .Play();
        }

        /// <summary>
        /// Shows a miss: the ball goes to the goal post on the ball's side, 10 above the goal line,
        /// then rolls 30 further out and 15 up over 3 s.
        /// </summary>
        private void OutField(Vector2 fieldOutPos, float duration)
        {
            Vector2 ballPosition = _ball.RectTransform.anchoredPosition;
            Vector2 pos = new Vector2();
            Debug.Log(fieldOutPos);
            pos = new Vector2(ballPosition.x < 0 ? _goalkeeperLeft : _goalkeeperRight, _netPositionMinY + 10);
            // The finish timer starts immediately, so the two-second delay begins at the kick
            // rather than when the ball arrives.
            DelayedFinish();
            _ball.MoveToCallback(pos, duration, () =>
            {
                _ball.MoveToCallback(
                    new Vector2(pos.x < 0 ? pos.x - 30 : pos.x + 30, pos.y + 15),
                    3, () => { _ball.StopAnimation(); }, Ease.Linear);
                float[] scales = new[] {1.0f, 1.5f, 1.0f, 1.5f, 1.0f};
                float[] heights = new[] {0.0f, 5.0f, 0.0f, 5.0f, 0.0f};
                _ball.DoScaleSeq(scales, heights, 2f);
            }, Ease.Linear);
        }

        /// <summary>
        /// Plays the success or fail sound from IsGoal and calls OnRoundEnd two seconds later.
        /// IsGoal must already be set for the right sound to play.
        /// </summary>
        private void DelayedFinish()
        {
            if (IsGoal)
                SoundManager.Instance.PlayEffect(SoundEffect.TrainingFinish);
            else
                SoundManager.Instance.PlayEffect(SoundEffect.MiniGameFail);
            DOVirtual.DelayedCall(2.0f, OnRoundEnd).Play();
        }

        /// <summary>
        /// Strict bounds: the goal is the open box x in (-72, 72) and y in (923, 974), so points on
        /// the posts or lines do not count.
        /// </summary>
        private Boolean CheckGoal(Vector2 position)
        {
            return position.x > _goalkeeperLeft && position.x < _goalkeeperRight && position.y > _netPositionMinY &&
                   position.y < _netPositionY;
        }

        /// <summary>
        /// A point is out past x = ±471, above y = 923 or below y = 0.
        /// </summary>
        private Boolean CheckOutField(Vector2 position)
        {
            return position.x > _rightBorder || position.x < _leftBorder || position.y > _topBorder ||
                   position.y < _botBorder;
        }
    }
}
