/*
 * Runs a three-shot scoring drill: a passer crosses the ball to a scorer, who heads, kicks and
 * then bicycle-kicks it into the net. DoPass starts each step and sets the tap window and the step
 * timer that the base uses. When the timer calls NextIteration, a miss makes the scorer kick the
 * ball away. An in-time click runs OnIteration here, which plays the shot, counts the step and
 * either schedules the next cross four seconds later or ends in success. The countdown goes
 * straight to DoPass, and clicks only record their timing.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeMiniGameWindow
{
    public class ScorePracticeMiniGameWindowController : PracticeMiniGameWindowController
    {
        private PlayerMiniGameComponent _scorePlayer;
        private PlayerMiniGameComponent _passPlayer;

        private float _ballDistance = 8f;

        /// <summary>
        /// The scorer stands below the net position (0, 974), and the passer stands up and to the
        /// right of the scorer.
        /// </summary>
        private Vector2 _startScorePos = new Vector2(0, 650);
        private Vector2 _startPassPos = new Vector2(175, 865);

        private float _distance = 70f;
        private float _playerRunDistance = 30f;

        private Vector2 _netPosition = new Vector2(0, 974);

        /// <summary>
        /// Extra height the cross is raised by when it meets the scorer.
        /// </summary>
        private float _ballHeightDiff = 30;

        /// <summary>
        /// Wait between starting the shot animation and moving the ball to the net.
        /// </summary>
        private float _playerAnimationDelay = 0.3f;

        Vector2[] PlayerPositions = new Vector2[] {
            new Vector2(0, 237),
            new Vector2(-300, 650),
            new Vector2(300, 650),
        };
        
        private System.Collections.Generic.List<PlayerMiniGameComponent> _players = new System.Collections.Generic.List<PlayerMiniGameComponent>();
        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            var scorerObject = Instantiate(_playerPrefab);
            _scorePlayer = scorerObject.GetComponent<PlayerMiniGameComponent>();
            scorerObject.transform.parent = _holder;
            scorerObject.transform.localScale = Vector2.one;
            scorerObject.transform.localPosition = _startScorePos;
            _scorePlayer.Init(_playerColor);
            _layerObjects.Add(scorerObject.transform);

            var passerObject = Instantiate(_playerPrefab);
            _passPlayer = passerObject.GetComponent<PlayerMiniGameComponent>();
            passerObject.transform.parent = _holder;
            passerObject.transform.localScale = Vector2.one;
            passerObject.transform.localPosition = _startPassPos;
            _passPlayer.Init(_playerColor);
            _layerObjects.Add(passerObject.transform);

            // The ball starts _ballDistance below the passer for the first cross.
            _ball.RectTransform.anchoredPosition = new Vector2(_passPlayer.RectTransform.anchoredPosition.x, _passPlayer.RectTransform.anchoredPosition.y - _ballDistance);

            // The camera centres on the scorer and, through _cameraAnchor, follows him for the
            // whole drill.
            SetFieldPosition(new Vector2(-_scorePlayer.transform.localPosition.x, CachedRectTransform.rect.height / 2 - _scorePlayer.transform.localPosition.y));

            _cameraAnchor = _scorePlayer.RectTransform;

            // Three shots; OnIteration checks this count itself after each one.
            _maxSteps = 3;
        }

        protected override void OnFailInTime()
        {
            base.OnFailInTime();
            // The scorer kicks the missed cross away while the camera stays on him.
            KickBallAway(_scorePlayer);
        }

        protected override void OnSuccessMiniGame()
        {
            base.OnSuccessMiniGame();
        }

        protected override void OnIteration()
        {
            SoundManager.Instance.PlayEffect(SoundEffect.BallKick);

            // Timing: the step timer fires 1.5 s after the cross starts, and the shot moves the
            // ball after _playerAnimationDelay at 1.8 s, just as the 1.8 s cross lands, reaching
            // the net at 2.3 s.
            var dur = 0.5f;
           
            // The three cases differ only in the shot animation: a header, a kick toward the net,
            // then a bicycle kick facing Bot.
            switch(_currentStep)
            {
                case 0:
                    _scorePlayer.PlayAnimation(PlayerAnimations.Head, _netPosition);
                    DOVirtual.DelayedCall(_playerAnimationDelay, () =>
                    {
                        _ball.Move(_netPosition, dur);
                        DOVirtual.DelayedCall(dur, () =>
                        {
                            SoundManager.Instance.PlayEffect(SoundEffect.TrainingFinish);
                            SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                            _net.Play("2");
                            _scorePlayer.PlayAnimation(PlayerAnimations.Idle, _scorePlayer.CurrentDirection);
                            // After the net is hit, the ball sinks 40 units over 3 s and its
                            // animation then stops.
                            _ball.MoveToCallback(new Vector2(_netPosition.x, _netPosition.y -40), 3,() => _ball.StopAnimation(),Ease.Linear);
                        }, true).Play();
                    }, true).Play();
                    
                    break;
                case 1:
                    _scorePlayer.PlayAnimation(PlayerAnimations.Kick, _netPosition);
                    DOVirtual.DelayedCall(_playerAnimationDelay, () =>
                    {
                        _ball.Move(_netPosition, dur);

                        DOVirtual.DelayedCall(dur, () =>
                        {
                            SoundManager.Instance.PlayEffect(SoundEffect.TrainingFinish);
                            SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                            _net.Play("2");
                            _scorePlayer.PlayAnimation(PlayerAnimations.Idle, _scorePlayer.CurrentDirection);
                            _ball.MoveToCallback(new Vector2(_netPosition.x, _netPosition.y - 40), 3, () => _ball.StopAnimation(), Ease.Linear);
                        }, true).Play();
                    }, true).Play();
                    break;
                case 2:
                    _scorePlayer.PlayAnimation(PlayerAnimations.BycicleKick, PlayerAnimationDirection.Bot);
                    
                    DOVirtual.DelayedCall(_playerAnimationDelay, () =>
                    {
                        _ball.Move(_netPosition, dur);

                        DOVirtual.DelayedCall(dur, () =>
                        {
                            SoundManager.Instance.PlayEffect(SoundEffect.TrainingFinish);
                            SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                            _net.Play("2");
                            _scorePlayer.PlayAnimation(PlayerAnimations.Idle, _scorePlayer.CurrentDirection, 1);
                            _ball.MoveToCallback(new Vector2(_netPosition.x, _netPosition.y -40), 3, () => _ball.StopAnimation(), Ease.Linear);
                        }, true).Play();
                    }, true).Play();
                    break;
            }

            // Counting and the end check happen here rather than in NextIteration, so success
            // comes straight after the third shot.
            _currentStep++;

            if (_currentStep >= _maxSteps)
            {
                OnSuccessMiniGame();
            }
            else
            {
                // The shot's ball drop ends 3.8 s after this call, just before the next cross at 4
                // s.
                DOVirtual.DelayedCall(4, DoPass, true).Play();
            }
        }

        protected override void OnCounterFinished()
        {
            // Skips NextIteration: the first step begins with a cross, and the flags are judged
            // only when its timer fires.
            DoPass();
        }

        protected override void OnMainBtnClicked_Handler()
        {
            if (IsTap && _isPlayerClicked == false)
            {
                IsTap = false;
                _isPlayerClicked = true;
                _isPlayerInTime = true;
                Debug.Log(_currentStep);
            }
            else
            {
                _isPlayerClicked = true;
                _isPlayerInTime = false;
            }
        }

        private void DoPass()
        {
            // Puts the ball back at the passer, since the previous shot left it in the net.
            _ball.RectTransform.anchoredPosition = new Vector2(_passPlayer.RectTransform.anchoredPosition.x, _passPlayer.RectTransform.anchoredPosition.y - _ballDistance);

            SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
            _passPlayer.PlayAnimation(PlayerAnimations.Pass, _scorePlayer.RectTransform.anchoredPosition);

            DOVirtual.DelayedCall(0.5f, () =>
            {
                _passPlayer.PlayAnimation(PlayerAnimations.Idle, _passPlayer.CurrentDirection);
            },true).Play();

            // Crosses 0 and 2 reach the scorer raised by _ballHeightDiff for a header or bicycle
            // kick; cross 1 arrives at foot height for the kick.
            _ball.Move(new Vector2(_scorePlayer.RectTransform.anchoredPosition.x, _scorePlayer.RectTransform.anchoredPosition.y + (_currentStep != 1? _ballHeightDiff : 0)), _duration + _playerAnimationDelay);

            // Crosses 0 and 2 also run a size-and-height sequence over the whole 1.8 s flight;
            // cross 1 travels without it.
            if (_currentStep != 1)
            {
                var sizes = new float[] { 1, 1.7f, 1.2f };
                var heights = new float[] { 0, _ballHeightDiff, 5 };
                _ball.DoScaleSeq(sizes, heights, _duration + _playerAnimationDelay);
            }

            // Same tap window as the base OnIteration, timed from the start of the cross;
            // _currentStep advances only after the shot.
            tapTween = DOVirtual.DelayedCall(_duration - MathUtil.random(AppConfig.Practice.TrainingClickTime.Min, AppConfig.Practice.TrainingClickTime.Max), () =>
            {
                IsTap = true;
            }, false).Play();

            stepTween = DOVirtual.DelayedCall(_duration, NextIteration, false).Play();
            _isPlayerClicked = false;
            _isPlayerInTime = false;
        }
    }
}
