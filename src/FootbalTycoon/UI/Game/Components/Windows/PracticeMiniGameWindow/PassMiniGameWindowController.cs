/*
 * Runs a passing drill in which three players, spawned from the prefab into a triangle, pass the
 * ball round it once per step for ten passes. The base step timer calls NextIteration. That calls
 * OnIteration here, which animates the passer and sends the ball on before the base schedules the
 * tap window and the next step. A click here only records its timing, so the timer alone moves the
 * drill on and NextIteration judges the recorded flags.
 */
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using FootbalTycoon.UI.Game.Components.Windows.TeamCardWindow;
using SyroLio.Core;

using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeMiniGameWindow
{
    public class PassMiniGameWindowController : PracticeMiniGameWindowController
    {
        private float _ballDistance = 8f;
        private float _distance = 70f;
        private float _playerRunDistance = 30f;

        Vector2[] PlayerPositions = new Vector2[] {
            new Vector2(0, 237),
            new Vector2(-300, 650),
            new Vector2(300, 650),
        } ;

        private List<PlayerMiniGameComponent> _players = new List<PlayerMiniGameComponent>();

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            for (int i = 0; i < 3; i++)
            {
                var playerObject = Instantiate(_playerPrefab);
                var player = playerObject.GetComponent<PlayerMiniGameComponent>();
                playerObject.transform.parent = _holder;
                playerObject.transform.localScale = Vector2.one;
                playerObject.transform.localPosition = PlayerPositions[i];
                player.Init(_playerColor);
                _players.Add(player);
                // Registered so the base Update re-sorts the players' draw order by height
                // together with the ball and net.
                _layerObjects.Add(playerObject.transform);
            }

            // The ball starts _ballDistance (8) units above the first player, who makes the first
            // pass.
            _ball.RectTransform.anchoredPosition = new Vector2(_players[0].RectTransform.anchoredPosition.x, _players[0].RectTransform.anchoredPosition.y + _ballDistance);

            // Recentres the field on the ball now that it has moved; the base did this before the
            // ball was placed here.
            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x, CachedRectTransform.rect.height / 2 - _ball.transform.localPosition.y));

            _maxSteps = 10;
        }

        protected override void OnFailInTime()
        {
            base.OnFailInTime();

            // The base OnIteration has already incremented _currentStep, so this picks the pass
            // receiver: after player 0 passes on step 0 the count is 1 and player 1 kicks the ball
            // away.
            var player = _players[_currentStep % 3];

            KickBallAway(player);
            
            _cameraAnchor = player.RectTransform;
        }

        protected override void OnSuccessMiniGame()
        {
            base.OnSuccessMiniGame();

            _ball.StopMovement();
            _ball.StopAnimation();
        }

        protected override void OnIteration()
        {
            SoundManager.Instance.PlayEffect(SoundEffect.BallKick);

            // Passer and receiver go round the triangle by _currentStep mod 3, so on step 2 player
            // 2 passes to player 0.
            _players[_currentStep % 3].PlayAnimation(PlayerAnimations.Pass,  _players[(_currentStep + 1) % 3].RectTransform.anchoredPosition);

            DOVirtual.DelayedCall(0.5f, () =>
            {
                foreach(var player in _players)
                {
                    player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                }

            }, false).Play();

            // The ball's flight takes _duration, the same 1.5 s as the step timer, so it reaches
            // the receiver as the next step is judged.
            _ball.Move(_players[(_currentStep + 1) % 3].RectTransform.anchoredPosition, _duration);

            // Must run last: the base increments _currentStep, and the indexes above need the
            // value from before the increment.
            base.OnIteration();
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

    }
}
