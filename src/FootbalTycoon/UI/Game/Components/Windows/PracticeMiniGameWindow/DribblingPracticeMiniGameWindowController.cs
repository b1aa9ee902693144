using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeMiniGameWindow
{
    /// <summary>
    /// Dribbling practice: the player runs the ball up the pitch past a line of five defenders,
    /// going round each on alternate sides; a tap as he reaches one takes him past it, and after
    /// the last he shoots into the net.
    /// </summary>
    public class DribblingPracticeMiniGameWindowController : PracticeMiniGameWindowController
    {
        private float _ballDistance = 8f;
        private float _defenderDistance = 130f;
        private float _sideStep = 60f;

        private Vector2 _startPosition = new Vector2(0, 237);
        private Vector2 _netPosition = new Vector2(0, 974);

        private PlayerMiniGameComponent _player;
        private List<PlayerMiniGameComponent> _defenders = new List<PlayerMiniGameComponent>();

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            _maxSteps = 5;

            var playerObject = Instantiate(_playerPrefab);
            _player = playerObject.GetComponent<PlayerMiniGameComponent>();
            playerObject.transform.parent = _holder;
            playerObject.transform.localScale = Vector2.one;
            playerObject.transform.localPosition = _startPosition;
            _player.Init(_playerColor);
            _layerObjects.Add(playerObject.transform);

            for (int i = 0; i < _maxSteps; i++)
            {
                var defenderObject = Instantiate(_playerPrefab);
                var defender = defenderObject.GetComponent<PlayerMiniGameComponent>();
                defenderObject.transform.parent = _holder;
                defenderObject.transform.localScale = Vector2.one;
                defenderObject.transform.localPosition = new Vector2(0, _startPosition.y + _defenderDistance * (i + 1));
                defender.Init(Color.white);
                defender.PlayAnimation(PlayerAnimations.Idle, _startPosition);
                _defenders.Add(defender);
                _layerObjects.Add(defenderObject.transform);
            }

            _ball.RectTransform.anchoredPosition = new Vector2(_startPosition.x, _startPosition.y + _ballDistance);

            SetFieldPosition(new Vector2(-_player.transform.localPosition.x, CachedRectTransform.rect.height / 2 - _player.transform.localPosition.y));

            _cameraAnchor = _player.RectTransform;
        }

        protected override void OnIteration()
        {
            // _currentStep names the defender being run at, since the base increments it last;
            // the player passes even-numbered defenders on the left and odd ones on the right.
            var defender = _defenders[_currentStep];
            var target = new Vector2(_currentStep % 2 == 0 ? -_sideStep : _sideStep, defender.RectTransform.anchoredPosition.y);

            _player.MoveTo(target, _duration);
            _ball.MoveWithRun(new Vector2(target.x, target.y + _ballDistance), _duration);

            base.OnIteration();
        }

        protected override void OnFailInTime()
        {
            base.OnFailInTime();

            _player.StopMovement();
            _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
            _ball.StopMovement();

            // A tap during the countdown fails before the first run, so the first defender takes
            // the ball then.
            var defender = _defenders[_currentStep > 0 ? _currentStep - 1 : 0];
            SoundManager.Instance.PlayEffect(SoundEffect.Tackle);
            defender.PlayAnimation(PlayerAnimations.Tackle, _ball.RectTransform.anchoredPosition);
            KickBallAway(defender);

            _cameraAnchor = defender.RectTransform;
        }

        protected override void OnSuccessMiniGame()
        {
            base.OnSuccessMiniGame();

            var dur = 0.5f;
            _player.StopMovement();
            _player.PlayAnimation(PlayerAnimations.Kick, _netPosition);
            SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
            _ball.Move(_netPosition, dur);

            DOVirtual.DelayedCall(dur, () =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                _net.Play("2");
                _player.PlayAnimation(PlayerAnimations.Idle, _player.CurrentDirection);
                _ball.MoveToCallback(new Vector2(_netPosition.x, _netPosition.y - 40), 3, () => _ball.StopAnimation(), Ease.Linear);
            }, true).Play();
        }

        /// <summary>
        /// Taps are only recorded; the timeout started in OnIteration judges them as the player
        /// reaches the defender.
        /// </summary>
        protected override void OnMainBtnClicked_Handler()
        {
            if (IsTap && _isPlayerClicked == false)
            {
                IsTap = false;
                _isPlayerClicked = true;
                _isPlayerInTime = true;
            }
            else
            {
                _isPlayerClicked = true;
                _isPlayerInTime = false;
            }
        }
    }
}
