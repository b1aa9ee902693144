/*
 * Sets up the penalty version of the static mini-game. The ball is placed on a fixed spot, the
 * field view is shifted to it, and a goalkeeper portrait is hidden at setup and shown only when
 * the base controller plays the keeper's upset reaction.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow
{
    public class PenaltyStaticMiniGameWindowController:StaticMiniGameWindowController
    {
        /// <summary>
        /// Close-up portrait of the goalkeeper. It stays hidden until PlayGoalkeeperUpset and is
        /// hidden again on each setup.
        /// </summary>
        [SerializeField] private Animator _goalkeeperPortrait;

        private float _ballSpawnX = 0;

        private float _ballSpawnY = 750;
        protected override void OnPopUpWindowModelApplied(StaticMiniGameWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);
            
            if (model == null)
                return;
            
            Vector2 ballPos = new Vector2(_ballSpawnX, _ballSpawnY);
            
            _ball.RectTransform.anchoredPosition = ballPos;
            _arrow.anchoredPosition = ballPos;
            
  

            // The offset is the same as in the free kick: the ball's X, and a quarter of the
            // window height minus its local Y.
            SetFieldPosition(new Vector2(-ballPos.x,CachedRectTransform.rect.height/4- _ball.transform.localPosition.y));
            
            _goalkeeperPortrait.gameObject.SetActive(false);
            
            _goalkeeper.PlayAnimation(PlayerAnimations.Idle,ballPos);
        }

        protected override void PlayGoalkeeperUpset(bool isRight, int animType)
        {
            base.PlayGoalkeeperUpset(isRight, animType);

            _goalkeeperPortrait.gameObject.SetActive(true);
            
            // An animType of 0 plays Angry and 1 plays Cry. Any other value shows the portrait
            // without switching its state.
            switch (animType)
            {
                case 0:
                    _goalkeeperPortrait.Play("Angry");
                    break;
                case 1:
                    _goalkeeperPortrait.Play("Cry");
                    break;
            }
        }
    }
}
