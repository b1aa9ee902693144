/*
 * Sets up a shoot-at-goal mini game. Applying a model places the ball at a random spot, spawns
 * random numbers of teammates and opponents beyond it, and picks the opponent nearest the ball as
 * the chaser. Pressing ready sends that chaser at the ball and schedules a tackle after the
 * configured timer. A valid drag cancels the tackle and halts the chaser; otherwise the tackle
 * fires and the ball is kicked away. _runningOponent and _runningDelay carry this state between
 * the handlers.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using LinqTools;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow
{
    public class ShootToScoreStaticMiniGameWindowController : StaticMiniGameWindowController
    {
        private PlayerMiniGameComponent _runningOponent;
        
        /// <summary>
        /// Ball spawn bounds in anchored coordinates: X is centred on zero and Y stays within a
        /// high band.
        /// </summary>
        private float _ballSpawnMinY = 500, _ballSpawnMaxY = 600, _ballSpawnMinX = -150, _ballSpawnMaxX = 150;

        private Tween _runningDelay;
        
        protected override void OnPopUpWindowModelApplied(StaticMiniGameWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);

            if (model == null)
                return;

            var ballPosition = new Vector2(MathUtil.random(_ballSpawnMinX, _ballSpawnMaxX),
                MathUtil.random(_ballSpawnMinY, _ballSpawnMaxY));
            _ball.RectTransform.anchoredPosition = ballPosition;
            _arrow.anchoredPosition = ballPosition;
            
            // Moves the field against the ball's offset, so a ball at x = 100 gives a field x of
            // -100.
            SetFieldPosition(new Vector2(-ballPosition.x, CachedRectTransform.rect.height / 4f - _ball.transform.localPosition.y));
            
            var playersCount = MathUtil.random((int)AppConfig.Match.StaticGoalMiniGamePlayers.Min, (int)AppConfig.Match.StaticGoalMiniGamePlayers.Max);
            var oponentsCount = MathUtil.random((int)AppConfig.Match.StaticGoalMiniGameOponents.Min, (int)AppConfig.Match.StaticGoalMiniGameOponents.Max);

            for (var i = 0; i < playersCount; i++)
            {
                var player = Instantiate(_playerPrefab);
                var comp = player.GetComponent<PlayerMiniGameComponent>();
                player.transform.SetParent(_holder);
                player.transform.localScale = Vector2.one;
                // Players land within half a window width either side of the ball, and between a
                // quarter window height above the ball and half the window height.
                var position = new Vector2(MathUtil.random(ballPosition.x - CachedRectTransform.rect.width / 2f,
                        ballPosition.x + CachedRectTransform.rect.width / 2f),
                    MathUtil.random(ballPosition.y + CachedRectTransform.rect.height / 4f,
                        +CachedRectTransform.rect.height / 2f));
                player.transform.localPosition = position;
                _playerPlayers.Add(comp);
                comp.Init(model.PlayerColor);
                comp.PlayAnimation(PlayerAnimations.Idle, ballPosition);
                _layerObjects.Add(player.transform);
            }

            for (var i = 0; i < oponentsCount; i++)
            {
                var player = Instantiate(_playerPrefab);
                var comp = player.GetComponent<PlayerMiniGameComponent>();
                player.transform.SetParent(_holder);
                player.transform.localScale = Vector2.one;
                var position = new Vector2(MathUtil.random(ballPosition.x - CachedRectTransform.rect.width / 2f,
                        ballPosition.x + CachedRectTransform.rect.width / 2f),
                    MathUtil.random(ballPosition.y + CachedRectTransform.rect.height / 4f,
                        +CachedRectTransform.rect.height / 2f));
                player.transform.localPosition = position;
                _oponentPlayers.Add(comp);
                comp.Init(model.OponentColor);
                comp.PlayAnimation(PlayerAnimations.Idle, ballPosition);
                _layerObjects.Add(player.transform);
            }

            _goalkeeper.PlayAnimation(PlayerAnimations.Idle, ballPosition);

            // Keeps the opponent nearest the ball. On equal distances the earlier opponent stays,
            // because only a strictly greater distance switches to x2.
            _runningOponent = _oponentPlayers.Aggregate((x1, x2) =>
            {
                if (x1 == null)
                    return x2;
                else if (Vector2.Distance(x1.RectTransform.anchoredPosition, ballPosition) > Vector2.Distance(x2.RectTransform.anchoredPosition, ballPosition))
                    return x2;
                else
                    return x1;
            });
        }

        protected override void OnReadyClickerBtnClicked_Handler()
        {
            base.OnReadyClickerBtnClicked_Handler();

            // The run lasts 0.2 s longer than the timer. With a timer of 3 the chaser is still
            // moving when the tackle fires at 3 s.
            var runDuration = AppConfig.Match.StaticGoalTimer + 0.2f;
            _runningOponent.MoveTo(_ball.RectTransform.anchoredPosition, runDuration);

            _runningDelay = DOVirtual.DelayedCall(AppConfig.Match.StaticGoalTimer, () => { BallTackled(); });
            _runningDelay.Play();
        }

        public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!_isStart)
                return;

            // Only a drag in progress that hasn't already set the arrow cancels the tackle.
            if (!_isDragging || _isArrowSet)
                return;

            base.OnEndDrag(eventData);
            
            // Killing the delayed call keeps BallTackled from firing after the shot has been
            // taken.
            _runningDelay.Kill();
            _runningOponent.StopMovement();
            _runningOponent.CrossFadeAnimation(PlayerAnimations.Idle, _runningOponent.CurrentDirection);
        }

        protected override void BallTackled()
        {
            base.BallTackled();

            // Uses the chaser's current facing, so the tackle plays in the direction it was
            // running.
            _runningOponent.PlayAnimation(PlayerAnimations.Tackle, _runningOponent.CurrentDirection);
            
            KickBallAway(_runningOponent);
        }
    }
}
