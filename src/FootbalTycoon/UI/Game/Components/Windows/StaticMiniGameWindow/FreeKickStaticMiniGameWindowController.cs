/*
 * Sets up the free-kick version of the static mini-game. It places the ball at a random spot in a
 * fixed box, shifts the field view toward it, and lines up a random number of opponents as a wall
 * between the ball and the goal line. The goalkeeper is turned to face the ball, and the shot
 * handling is left to the base controller.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow
{
    public class FreeKickStaticMiniGameWindowController:StaticMiniGameWindowController
    {
        private float _ballSpawnMinY = 500;
        private float _ballSpawnMaxY = 600;
        private float _ballSpawnMinX = -150;
        private float _ballSpawnMaxX = 150;
        
        
        
        protected override void OnPopUpWindowModelApplied(StaticMiniGameWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);
            
            if (model == null)
                return;

            
            // The ball spot is random, with X from -150 to 150 and Y from 500 to 600.
            Vector2 ballPos = new Vector2(MathUtil.random(_ballSpawnMinX, _ballSpawnMaxX), MathUtil.random(_ballSpawnMinY, _ballSpawnMaxY));
            
            _ball.RectTransform.anchoredPosition = ballPos;
            _arrow.anchoredPosition = ballPos;
            
            // The field view is offset by the ball's X and by a quarter of the window height minus
            // the ball's local Y. The ball must be placed first so that local Y is current.
            SetFieldPosition(new Vector2(-ballPos.x,CachedRectTransform.rect.height/4- _ball.transform.localPosition.y));
            
            int oponents = MathUtil.random((int) AppConfig.Match.StaticGoalMiniGameOponents.Min,
                (int) AppConfig.Match.StaticGoalMiniGameOponents.Max);
            
            float playerGap = 15;
            
            for (int i = 0; i < oponents; i++)
            {
                var playerObj = Instantiate(_playerPrefab);
                var player = playerObj.GetComponent<PlayerMiniGameComponent>();
            
                playerObj.transform.SetParent(_holder);
                playerObj.transform.localScale = Vector2.one;
            
                // The wall is centred on half the ball's X, with players 15 units apart, halfway
                // between the ball and the goal line. For example, ball X 100 and 4 opponents give
                // X 20, 35, 50 and 65.
                Vector2 pos = new Vector2(ballPos.x/2 + playerGap * i - playerGap*oponents/2,
                    (ballPos.y+ _goalLineY ) /2); 
                playerObj.transform.localPosition = pos;
            
                _oponentPlayers.Add(player);
            
                player.Init(model.OponentColor);
                player.PlayAnimation(PlayerAnimations.Idle, ballPos);
                _layerObjects.Add(playerObj.transform);
            }
            
            _goalkeeper.PlayAnimation(PlayerAnimations.Idle,ballPos);
        }
    }
}
