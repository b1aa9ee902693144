/*
 * Runs the corner-kick version of the static mini-game. On setup it puts the ball at a fixed
 * corner spot, shifts the field view and scatters a random number of opponents and allies between
 * the ball and the goal. Overrides of the base controller's shot hooks animate each outcome: a
 * keeper save, an ally header into the net, a direct goal, a pass or a ball that runs off the
 * field into the boards. CheckGoal, CheckOutField and IsGoalkeeperRun sort a point by testing it
 * against the fixed rectangles in the fields. Each of these outcome overrides calls
 * PlayKickoutMovement so the players not involved react, and both goal paths end in
 * GoalCelebration.
 */
using System;
using System.Linq;
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow
{
    public class CornerKickStaticMiniGameWindowController:StaticMiniGameWindowController
    {
        /// <summary>
        /// Fixed corner spot, in anchored coordinates, for the ball and the aim arrow. After a goal
        /// the ball rolls back to this X, and allies celebrate around this spot.
        /// </summary>
        private float _ballSpawnY = 364;
        private float _ballSpawnX = 228;
        
        private float _goalkeeperX = 193;
        private float _goalkeeperY = 790;

        /// <summary>
        /// Net animation rows from top to bottom. A row's index in this array is also the state
        /// name played on _net.
        /// </summary>
        private float[] _netPositionsY = new float[] {880, 850, 820, 790, 760}; 
        private float _netPositionX = 279;
            
            
        /// <summary>
        /// Goal-mouth rectangle used by CheckGoal. All four bounds are exclusive.
        /// </summary>
        private float _goalNetMinX = 235;
        private float _goalNetMaxX = 285;
        private float _goalNetMinY = 749;
        private float _goalNetMaxY = 895;

        /// <summary>
        /// Rectangle tested by IsGoalkeeperRun, with exclusive bounds.
        /// </summary>
        protected float _goalkeeperRunMinX = 157;
        protected float _goalkeeperRunMaxX = 230;
        protected float _goalkeeperRunMinY = 740;
        protected float _goalkeeperRunMaxY = 900;

        /// <summary>
        /// Field edges used by CheckOutField, by OutField to find where the ball leaves, and by
        /// AllyKick to split the height into net rows.
        /// </summary>
        protected float _botBorder = 361;
        protected float _topBorder = 1295;
        protected float _rightBorder = 230;
        protected float _leftBorder = -230;
        /// <summary>
        /// X of the boards that a rightward shot stops at in OutField. It lies past _rightBorder
        /// (230), so the ball counts as out before it reaches them.
        /// </summary>
        protected float _adBanner = 299;
        
        protected override void OnPopUpWindowModelApplied(StaticMiniGameWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);
            
            if (model == null)
                return;
            
            Vector2 ballPos = new Vector2(_ballSpawnX, _ballSpawnY);
            
            _ball.RectTransform.anchoredPosition = ballPos;
            _arrow.anchoredPosition = ballPos;
            
            
            // The offset is built from a quarter of the window width and a sixth of its height,
            // minus the ball's spot. The ball has to be placed first so its local Y is current.
            SetFieldPosition(new Vector2( CachedRectTransform.rect.width/4-ballPos.x,CachedRectTransform.rect.height/6- _ball.transform.localPosition.y));
            
            // The team sizes are drawn from the configured Min and Max for corner kicks.
            int players = MathUtil.random((int) AppConfig.Match.CornerKickMiniGamePlayers.Min,
                (int) AppConfig.Match.CornerKickMiniGamePlayers.Max);
            
            int oponents = MathUtil.random((int) AppConfig.Match.CornerKickMiniGameOponents.Min,
                (int) AppConfig.Match.CornerKickMiniGameOponents.Max);
            
            // Keeps the rightmost opponent X so that no ally spawns further right than it. With
            // zero opponents it stays at the left border, -230.
            float oponentMaxPosX = _leftBorder;
            
            for (int i = 0; i < oponents; i++)
            {
                var playerObj = Instantiate(_playerPrefab);
                var player = playerObj.GetComponent<PlayerMiniGameComponent>();
            
                playerObj.transform.SetParent(_holder);
                playerObj.transform.localScale = Vector2.one;
            
                // X runs from three quarters of the window width left of the ball up to the keeper
                // zone's left edge (157). Y falls between a quarter and three quarters of the
                // window height above the ball.
                Vector2 pos = new Vector2(MathUtil.random(ballPos.x- CachedRectTransform.rect.width/4*3, _goalkeeperRunMinX ),
                    MathUtil.random(ballPos.y+CachedRectTransform.rect.height/4,ballPos.y+CachedRectTransform.rect.height/4*3));
                playerObj.transform.localPosition = pos;
            
                _oponentPlayers.Add(player);
            
                player.Init(model.OponentColor);
                player.PlayAnimation(PlayerAnimations.Idle, ballPos);
                _layerObjects.Add(playerObj.transform);

                if (oponentMaxPosX < pos.x)
                    oponentMaxPosX = pos.x;
            }
            

            for (int i = 0;i<players;i++)
            {            
                var playerObj = Instantiate(_playerPrefab);
                var player = playerObj.GetComponent<PlayerMiniGameComponent>();
            
                playerObj.transform.SetParent(_holder);
                playerObj.transform.localScale = Vector2.one;
            
                // Same band as the opponents, but capped at the rightmost opponent, so the allies
                // stand behind the defenders.
                Vector2 pos = new Vector2(MathUtil.random(ballPos.x- CachedRectTransform.rect.width/4*3, oponentMaxPosX ),
                    MathUtil.random(ballPos.y+CachedRectTransform.rect.height/4,ballPos.y+CachedRectTransform.rect.height/4*3));
                playerObj.transform.localPosition = pos;
                _playerPlayers.Add(player);
            
                player.Init(model.PlayerColor);
                player.PlayAnimation(PlayerAnimations.Idle,ballPos);
                
                _layerObjects.Add(playerObj.transform);
            }
            
            // The keeper always starts from the same spot, facing the ball.
            _goalkeeper.transform.localPosition = new Vector2(_goalkeeperX,_goalkeeperY);
            
            _goalkeeper.PlayAnimation(PlayerAnimations.Idle,ballPos);
        }

        protected override void KickNoTarget(Vector2 startPoint, Vector2 endPoint, int startHeightIndex, int endHeightIndex,
            float duration)
        {
            base.KickNoTarget(startPoint, endPoint, startHeightIndex, endHeightIndex, duration);
            
            // Null excludes nobody, so every field player reacts to a shot that reaches no one.
            PlayKickoutMovement(null);
        }

        protected override void RollToPlayer(PlayerMiniGameComponent player, Vector2 startPoint, Vector2 endPoint,
            Vector2 playerPoint, int startHeightIndex, int endHeightIndex, float duration)
        {            
            base.RollToPlayer(player, startPoint, endPoint, playerPoint, startHeightIndex, endHeightIndex, duration);
            
            // The receiver is excluded, so only the other players react.
            PlayKickoutMovement(player);
            
        }

        protected override void GoalkeeperKick(PlayerMiniGameComponent player, float dur, float delay, Vector2 ballPos)
        {
            PlayKickoutMovement(null);
            
            Debug.Log("goalkeeperKick");

            // Only the horizontal gap between the keeper and the ball's target picks the save. For
            // example, with a close distance of 100, a gap of 120 gives a diving save, 40 a centre
            // save and 70 a side catch.
            float diff = Math.Abs(player.RectTransform.anchoredPosition.x-ballPos.x);

            Vector2 ballMovePos;

            if (diff > _goalkeeperCloseDistance)
            {
                // The dive goes toward the side the ball is on. Its timing uses delay+dur-0.3, so
                // it lines up with the ball's arrival.
                player.PlayAnimation(ballPos.x > player.RectTransform.anchoredPosition.x
                    ? PlayerAnimations.JumpRightSave
                    : PlayerAnimations.JumpLeftSave, player.CurrentDirection,delay+dur-.3f);
                
                // The ball stops beside the diving keeper, offset by _goalkeeperBallDiffX toward
                // the ball's side and by _goalkeeperBallDiffY upward.
                ballMovePos = new Vector2(player.RectTransform.anchoredPosition.x+_goalkeeperBallDiffX*(ballPos.x > player.RectTransform.anchoredPosition.x ? 1 : -1),
                    player.RectTransform.anchoredPosition.y+_goalkeeperBallDiffY);
            }
            else if (diff < _goalkeeperCloseDistance/2)
            {
                player.PlayAnimation(PlayerAnimations.SaveCenter, player.CurrentDirection,delay+dur-.3f);
                ballMovePos = new Vector2(player.RectTransform.anchoredPosition.x,
                    player.RectTransform.anchoredPosition.y+_goalkeeperBallCloseDiffY);
            }
            else
            {
                player.PlayAnimation(ballPos.x > player.RectTransform.anchoredPosition.x
                    ? PlayerAnimations.CatchRightSave
                    : PlayerAnimations.CatchLeftSave, player.CurrentDirection,delay+dur-.3f);
                
                ballMovePos = new Vector2(player.RectTransform.anchoredPosition.x+_goalkeeperBallCloseDiffX*(ballPos.x > player.RectTransform.anchoredPosition.x ? 1 : -1),
                    player.RectTransform.anchoredPosition.y+_goalkeeperBallCloseDiffY);
            }

            // The ball moves only after the delay. When it arrives, the round is lost and
            // KickBallAway sends the ball off from the keeper.
            DOVirtual.DelayedCall(delay, () => {
                _ball.MoveToCallback(ballMovePos, dur,
                    () =>  {
                        DelayedLoseFinish();
                        KickBallAway(player); }
                    , Ease.Linear);
            }, true).Play();
        }

        protected override void OponentKick(PlayerMiniGameComponent player, float dur, float delay)
        {
            base.OponentKick( player, dur, delay);
            
            // The kicker is excluded from the reaction.
            PlayKickoutMovement(player);
        }

        protected override void AllyKick(PlayerMiniGameComponent player, float dur, float delay)
        {
            PlayKickoutMovement(player);
            
            Debug.Log("allyKick");

            // Speed of the header into the net in units per second. For example, a 500-unit flight
            // takes 1 s.
            float speed = 500;

            _goalkeeper.PlayAnimation(PlayerAnimations.Idle, player.RectTransform.anchoredPosition);

            // Clamped at 0 so that a short delay and flight never give the jump a negative time.
            float animTime = delay + dur - 0.3f;

            if (animTime < 0)
                animTime = 0;
            
            // Picks JumpLeft or JumpRight at random for the header.
            player.PlayAnimation(MathUtil.random(0, 1)==0 ? PlayerAnimations.JumpLeft : PlayerAnimations.JumpRight ,
                player.CurrentDirection,animTime);
            
            DOVirtual.DelayedCall(delay, () => {
                // The ball first travels to the ally over dur. Everything after that, the header
                // and the goal, runs in the arrival callback.
                _ball.MoveToCallback(player.RectTransform.anchoredPosition, dur,
                    () => 
                    {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                    
                        _flashes.Play("GoalFlash");
                    
                        // Splits the field height into five equal bands, from 361 up to 1295. For
                        // example, y = 550 gives (550-361)/186.8 = 1, so row 850. A y outside the
                        // borders takes the nearest end row.
                        int netIndex = Mathf.Clamp((int) ((player.RectTransform.anchoredPosition.y - _botBorder) /
                                              ((_topBorder - _botBorder) / 5)), 0, _netPositionsY.Length - 1);
                        Vector2 netPosition = new Vector2(_netPositionX, _netPositionsY[netIndex]);

                        // Flight time comes from distance over speed. For example, 250 units at
                        // 500 gives 0.5 s, split below into two halves of 0.25 s.
                        float time = Vector2.Distance(_ball.RectTransform.anchoredPosition, netPosition) / speed;
                        _ball.DoKickWithHeight(netPosition, 0, 0, time);

                        var seq = DOTween.Sequence();

                        // Halfway through the flight the ally settles to idle and the keeper
                        // dives. At the end the net reacts and the celebration starts.
                        seq.AppendInterval(time/2)
                            .AppendCallback(() =>
                            {
                                player.PlayAnimation(PlayerAnimations.Idle, player.CurrentDirection);

                                _goalkeeper.PlayAnimation(PlayerAnimations.JumpLeft, _goalkeeper.CurrentDirection);
                            })
                            .AppendInterval(time/2)
                            .AppendCallback(() =>
                            {
                                SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                            
                                _net.Play(netIndex.ToString());
                                
                                // The ball rolls back along the chosen row to the corner X over 3
                                // s and stops. Meanwhile DoScaleSeq bounces it twice in 2 s.
                                _ball.MoveToCallback(new Vector2(_ballSpawnX, netPosition.y), 3,()=>_ball.StopAnimation(), Ease.Linear);
                            
                                float[] scales = {1, 1.5f, 1, 1.5f, 1};
                                float[] heights = {0, 5, 0, 5, 0};
                                _ball.DoScaleSeq(scales, heights, 2);

                                GoalCelebration();
                            }).Play();
                    
                            
                    }
                    , Ease.Linear);
            }).Play();
        }

        protected override void ScoreGoal(Vector2 position, float dur, float delay, int heightIndex)
        {
            PlayKickoutMovement(null);
            
            Debug.Log("goal");

            DOVirtual.DelayedCall(delay, () => {

                _flashes.Play("GoalFlash");

                var seq = DOTween.Sequence();

                // Finds the net row nearest to the shot's Y. On a tie the earlier row is kept,
                // because the comparison is strict. For example, y = 835 is 15 from both 850 and
                // 820, so 850 wins.
                float netIndex = _netPositionsY.Aggregate((x1, x2) =>
                    Mathf.Abs(x1 - position.y) > Mathf.Abs(x2 - position.y) ? x2 : x1);

                // The row value is replaced by its index in _netPositionsY. That index, as text,
                // names the net animation state.
                netIndex = ArrayUtils.IndexOf(_netPositionsY, netIndex);
                
                // Same two halves as the ally header: the keeper dives at dur/2, and the net hits
                // and celebration come at dur.
                seq.AppendInterval(dur/2)
                    .AppendCallback(()=>
                    {
                        _goalkeeper.PlayAnimation(PlayerAnimations.JumpLeft, _goalkeeper.CurrentDirection);
                    })
                    .AppendInterval(dur/2)
                    .AppendCallback(() =>
                    {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallNetHit);
                
                        _net.Play(netIndex.ToString());
                        
                        GoalCelebration();
                    }).Play();
                
                // The ball flies to the shot's own Y, not to the snapped row, and drops from
                // heightIndex to ground level.
                _ball.DoKickWithHeight(new Vector2(_netPositionX, position.y), heightIndex, 0, dur);
                
                // Starts at the same moment the sequence ends. The ball rolls back to the corner X
                // and bounces, as in AllyKick.
                DOVirtual.DelayedCall(dur, () =>
                {
                    _ball.MoveToCallback(new Vector2(_ballSpawnX, position.y), 3, ()=>_ball.StopAnimation(), Ease.Linear);
                            
                    float[] scales = {1, 1.5f, 1, 1.5f, 1};
                    float[] heights = {0, 5, 0, 5, 0};
                    _ball.DoScaleSeq(scales, heights, 2);
                }).Play();

            }).Play();
        }

        /// <summary>
        /// True only when the point lies strictly inside the goal-mouth rectangle. A point exactly
        /// on an edge does not count.
        /// </summary>
        protected override bool CheckGoal(Vector2 position)
        {
            if (position.x > _goalNetMinX)
                if (position.x < _goalNetMaxX)
                    if (position.y > _goalNetMinY)
                        if (position.y < _goalNetMaxY)
                            return true;
            return false;
        }

        /// <summary>
        /// True when the point lies strictly beyond any of the four borders. A point on a border
        /// still counts as in.
        /// </summary>
        protected override bool CheckOutField(Vector2 position)
        {
            if (position.x > _rightBorder || position.x < _leftBorder || position.y > _topBorder ||
                position.y < _botBorder)
                return true;
            return false;
        }

        /// <summary>
        /// True only when the point lies strictly inside the keeper rectangle. It overlaps the goal
        /// mouth between X 235 and 230.
        /// </summary>
        protected override bool IsGoalkeeperRun(Vector2 position)
        {
            if (position.x > _goalkeeperRunMinX)
                if (position.x < _goalkeeperRunMaxX)
                    if (position.y > _goalkeeperRunMinY)
                        if (position.y < _goalkeeperRunMaxY)
                            return true;
            return false;
                            
        }

        protected override void OutField(Vector2 fieldOutPos, Vector2 endPoint, int startHeightIndex, int endHeightIndex,
            float duration)
        { 
            PlayKickoutMovement(null);
            
            var startPos = new Vector2(_ball.RectTransform.anchoredPosition.x,
                _ball.RectTransform.anchoredPosition.y);
            
            // The point where the shot's line, followed from the ball toward endPoint, first
            // crosses the boards' X line, the left border, the top border or the bottom border.
            var pos = startPos + (endPoint - startPos) * Math.Min(((endPoint.x < startPos.x ? _leftBorder : _adBanner) - startPos.x) / (endPoint.x - startPos.x), ((endPoint.y < startPos.y ? _botBorder : _topBorder) - startPos.y) / (endPoint.y - startPos.y));
            
            // The higher of the two height indexes. It sets the ceiling for the height the ball
            // has when it hits.
            var maxHeightIndex = startHeightIndex <= endHeightIndex ? endHeightIndex : startHeightIndex;

            // Scales the full-shot duration by the share of the path run before the boards. For
            // example, 400 of 500 units with duration 1 gives 0.8 s.
            float time = duration * Vector2.Distance(startPos, pos) / Vector2.Distance(startPos, endPoint);
            // The height index is interpolated at the same share and truncated. For example, start
            // 0, end 4 at 0.6 gives 2.4, so 2.
            int stopHeightIndex = (int) Mathf.Lerp(startHeightIndex, endHeightIndex, time / duration);
            
            _ball.DoKickWithHeight(pos, startHeightIndex,
                Mathf.Clamp(stopHeightIndex, 0, maxHeightIndex/2), time);
            DOVirtual.DelayedCall(time, () =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.BallPanelHit);
                DelayedLoseFinish();

                // Distance in units that the ball rebounds off the boards.
                int dist = 45;

                float difY = pos.y - startPos.y;

                // Aims from pos toward (startPos.x, pos.y + difY). X turns back toward the start
                // while Y keeps its direction of travel, so the ball bounces off the boards.
                var dest = VectorUtils.PointByAngleAndDistance(_ball.RectTransform.anchoredPosition ,
                    VectorUtils.TwoPointsAngle(pos, new Vector2(startPos.x, pos.y + difY)), dist);
                
                _ball.MoveToCallback(dest, 1, () => _ball.StopAnimation(), Ease.Linear);
                // Shrinks the ball from the unclamped stopHeightIndex to ground level in 0.3 s.
                _ball.DoScaleByHeight(stopHeightIndex,0,.3f);
            }, true).Play();
        }
        
        protected override void GoalCelebration()
        {
            base.GoalCelebration();

            // Each ally jogs at 70 units per second to a point within 20 of the corner spot, then
            // to a point near the left border at the same height. For example, a 140-unit first
            // leg takes 2 s.
            foreach (var player in _playerPlayers)
            {
                var spawnSpot = new Vector2(_ballSpawnX + MathUtil.random(-20,20),  _ballSpawnY + MathUtil.random(-20,20));
                var borderSpot = new Vector2(_leftBorder + MathUtil.random(-20, 20), _ballSpawnY  + MathUtil.random(-20, 20));
                player.Celebration(new []
                    {
                        spawnSpot,
                        borderSpot
                    },
                    new float[]
                    {
                        Vector2.Distance(spawnSpot, player.RectTransform.anchoredPosition) / 70,
                        Vector2.Distance(spawnSpot, borderSpot) / 70
                    });
            }
        }

        /// <summary>
        /// Gives every player of both teams, except the one passed in, one of three random
        /// reactions: stay, step, or head. Pass null when no one should be skipped.
        /// </summary>
        protected void PlayKickoutMovement(PlayerMiniGameComponent player)
        {
            
            foreach (var pl in _playerPlayers)
            {
                if (pl == player)
                    continue;

                // Random.Range with int arguments excludes the maximum, so this picks 0, 1 or 2.
                int rand = UnityEngine.Random.Range(0, 3);
                
                switch (rand)
                {
                    case 0:
                        //idle
                        break;
                    case 1:
                        //run back or forward
                        var dest = new Vector2(pl.RectTransform.anchoredPosition.x + MathUtil.random(-50, 50),
                            pl.RectTransform.anchoredPosition.y + MathUtil.random(-50, 50));

                        // The step is up to 50 units on each axis at 70 units per second. For
                        // example, an offset of (30, 40) is 50 units, about 0.71 s, after which
                        // the player stops and idles.
                        float time = Vector2.Distance(dest, pl.RectTransform.anchoredPosition) / 70;

                        pl.MoveTo(dest, time, false);
                        
                        DOVirtual.DelayedCall(time, () =>
                        {
                            pl.StopMovement();
                            pl.PlayAnimation(PlayerAnimations.Idle, pl.CurrentDirection);
                        }, true).Play();
                        
                        break;
                    case 2:
                        //jump up with head
                        
                        pl.PlayAnimation(PlayerAnimations.Head, pl.CurrentDirection);
                        
                        break;
                }
            }
            
            // Opponents get the same random reactions as allies.
            foreach (var pl in _oponentPlayers)
            {
                if (pl == player)
                    continue;

                int rand = UnityEngine.Random.Range(0, 3);
                
                switch (rand)
                {
                    case 0:
                        //idle
                        break;
                    case 1:
                        //run back or forward
                        var dest = new Vector2(pl.RectTransform.anchoredPosition.x + MathUtil.random(-50, 50),
                            pl.RectTransform.anchoredPosition.y + MathUtil.random(-50, 50));

                        float time = Vector2.Distance(dest, pl.RectTransform.anchoredPosition) / 70;

                        pl.MoveTo(dest, time, false);
                        
                        DOVirtual.DelayedCall(time, () =>
                        {
                            pl.StopMovement();
                            pl.PlayAnimation(PlayerAnimations.Idle, pl.CurrentDirection);
                        }, true).Play();
                        
                        break;
                    case 2:
                        //jump up with head
                        
                        pl.PlayAnimation(PlayerAnimations.Head, pl.CurrentDirection);
                        
                        break;
                }
            }
            
            
        }
    }
}
