/*
 * Animates a UI ball in the match mini-game on two layers. The component's own RectTransform is
 * tweened across the pitch, while the child _ball is tweened in offset and scale to fake height,
 * hops and bounces. MoveSequence holds a multi-leg path and ScaleSequence holds the ball's height
 * animation; most methods kill the earlier tweens on whichever layer they drive before starting
 * new ones, so old and new tweens don't fight over the same properties. Methods that move the ball
 * also play an Animator state built from the travel direction, and bounces play a grass-hit sound.
 */
using DG.Tweening;
using System;
using UnityEngine;
using SyroLio.UI;
using FootbalTycoon.Services;
using FootbalTycoon.Enums;

namespace FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components
{
    /// <summary>
    /// Methods that take a duration expect seconds, and ball offsets are in the parent canvas's
    /// anchored units.
    /// </summary>
    public class BallMiniGameComponent : MGComponent
    {
        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private RectTransform _ball;

        /// <summary>
        /// Holds the chained legs built by MoveToSeq, so the move methods can cut that path short.
        /// </summary>
        private Sequence MoveSequence;
        /// <summary>
        /// Holds the child ball's height and scale animation; each height method replaces it.
        /// </summary>
        private Sequence ScaleSequence;

        /// <summary>
        /// Filled with a PlayerAnimationDirection name to form the Animator state that is played.
        /// </summary>
        private string animationString = "Move{0}";

        #region  Components props
        private RectTransform _cachedRectTransform;
        /// <summary>
        /// Fetched once on first use and cached, so the frequent tween calls avoid repeated
        /// GetComponent lookups.
        /// </summary>
        public RectTransform RectTransform
        {
            get
            {
                if (_cachedRectTransform == null)
                {
                    _cachedRectTransform = GetComponent<RectTransform>();
                }
                return _cachedRectTransform;
            }
        }

        #endregion

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// The callback is attached to the outer move, so it fires when the ball reaches newPos and
        /// not when the height arc ends. DoLongKickScale runs first because it reads
        /// anchoredPosition as the start point before the new tween takes over.
        /// </summary>
        public void MoveToCallback(Vector2 newPos, float duration, TweenCallback callback, Ease easeType = Ease.Linear)
        {
            RectTransform.DOKill();

            MoveSequence.Kill();
            DoLongKickScale(RectTransform.anchoredPosition, newPos, duration);

            RectTransform.DOAnchorPos(newPos, duration).SetEase(easeType).OnComplete(callback).Play();
        }

        public void MoveWithRun(Vector2 newPos, float duration)
        {
            RectTransform.DOKill();

            MoveSequence.Kill();

            RectTransform.DOAnchorPos(newPos, duration).SetEase(Ease.Linear).Play();
            // The angle from the current position to the target picks the Animator direction.
            PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, newPos));
            _animator.Play(string.Format(animationString, animationDirection.ToString()));

            ScaleSequence.Kill();

            // The ball is reset to rest here because the hop offsets below are absolute from zero,
            // not relative to wherever an earlier tween left it.
            Vector2 startPos = Vector2.zero;
            Vector2 startScale = Vector2.one;
            float stepTime = 0.25f;
            _ball.anchoredPosition = startPos;
            _ball.localScale = startScale;
            ScaleSequence = DOTween.Sequence();
            // Builds ceil(duration/0.25) − 1 steps of 0.25 s. For duration 1 that is 3 steps: up
            // 10 at step 1, down at 2 with a sound, and up at 3. Each scale tween is inserted at
            // the start of its step.
            for (int i = 1; i < Math.Ceiling(duration / stepTime); i++)
            {
                ScaleSequence.Append(
                                 _ball.DOAnchorPos(new Vector2(startPos.x,
                                 startPos.y + (i % 2 != 0 ? 10 : 0)), stepTime)
                                 .SetEase(Ease.Linear)
                                );
                if (i % 2 == 0)
                {
                    ScaleSequence.AppendCallback(() => {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallGrassHit);
                    });
                }
                ScaleSequence.Insert((i - 1) * stepTime,
                             _ball.DOScale(new Vector3(1.2f, 1.2f, 1.2f), stepTime)
                             .SetEase(Ease.Linear)
                            );
            }
            // Loops without end, so the dribble only stops when ScaleSequence is killed by another
            // height method or by StopMovement.
            ScaleSequence.SetLoops(-1).Play();
        }

        /// <summary>
        /// Moves only the outer transform; ScaleSequence is left alone, so a running dribble or arc
        /// carries on.
        /// </summary>
        public void Move(Vector2 newPos, float duration)
        {
            RectTransform.DOKill();

            MoveSequence.Kill();

            RectTransform.DOAnchorPos(newPos, duration).SetEase(Ease.Linear).Play();
            PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, newPos));
            _animator.Play(string.Format(animationString, animationDirection.ToString()));
        }

        /// <summary>
        /// Same as MoveToCallback with linear easing and no callback, plus the Animator direction
        /// set from the outer move.
        /// </summary>
        public void MoveTo(Vector2 newPos, float duration)
        {
            RectTransform.DOKill();

            MoveSequence.Kill();
            DoLongKickScale(RectTransform.anchoredPosition, newPos, duration);
            RectTransform.DOAnchorPos(newPos, duration).SetEase(Ease.Linear).Play();
            PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, newPos));
            _animator.Play(string.Format(animationString, animationDirection.ToString()));
        }

        /// <summary>
        /// Plays three shrinking bounces, peaking at maxPos, maxPos/2 and maxPos/3, in units of
        /// duration/14. The first hop takes 2+2 units and the next two take 1+1 each, so the
        /// bounces end at 8/14 of duration. With duration 1.4 that is 0.2 s up, 0.2 s down, then
        /// 0.1 s per half hop, finishing at 0.8 s. Scale peaks follow the same timing: maxScale,
        /// then halfway and a quarter of the way from 1 to maxScale.
        /// </summary>
        public void MoveToBounce(Vector2 newPos, float duration,float maxPos, float maxScale, Ease easeType = Ease.Linear, TweenCallback callback = null)
        {
            ScaleSequence.Kill();
            ScaleSequence = DOTween.Sequence();

            RectTransform.DOKill();

            MoveSequence.Kill();

            RectTransform.DOAnchorPos(newPos, duration).SetEase(easeType).Play();
            PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, newPos));
            Vector2 startPos = Vector2.zero;
            int moveDamper = 14;
            Vector3 maxVector3 = new Vector3(maxScale, maxScale, maxScale);
            ScaleSequence
                .Append(_ball.DOAnchorPos(new Vector2(startPos.x, startPos.y + maxPos), duration * 2 / moveDamper).SetEase(Ease.InCubic))
                .Append(_ball.DOAnchorPos(new Vector2(startPos.x, startPos.y), duration * 2 / moveDamper).SetEase(Ease.OutCubic)).AppendCallback(()=> { SoundManager.Instance.PlayEffect(SoundEffect.BallGrassHit); })
                .Append(_ball.DOAnchorPos(new Vector2(startPos.x, startPos.y + maxPos / 2), duration / moveDamper).SetEase(Ease.InCubic))
                .Append(_ball.DOAnchorPos(new Vector2(startPos.x, startPos.y), duration / moveDamper).SetEase(Ease.OutCubic)).AppendCallback(() => { SoundManager.Instance.PlayEffect(SoundEffect.BallGrassHit); })
                .Append(_ball.DOAnchorPos(new Vector2(startPos.x, startPos.y + maxPos / 3), duration / moveDamper).SetEase(Ease.InCubic))
                .Append(_ball.DOAnchorPos(new Vector2(startPos.x, startPos.y), duration / moveDamper).SetEase(Ease.OutCubic)).AppendCallback(() => { SoundManager.Instance.PlayEffect(SoundEffect.BallGrassHit); })
                .Insert(0, _ball.DOScale(maxScale, duration * 2 / moveDamper).SetEase(Ease.InCubic))
                .Insert(duration * 2 / moveDamper, _ball.DOScale(Vector3.one, duration * 2 / moveDamper).SetEase(Ease.OutCubic))
                .Insert(duration * 4 / moveDamper, _ball.DOScale(Vector3.Lerp(Vector3.one, maxVector3, .5f), duration / moveDamper).SetEase(Ease.InCubic))
                .Insert(duration * 5 / moveDamper, _ball.DOScale(Vector3.one, duration / moveDamper).SetEase(Ease.OutCubic))
                .Insert(duration * 6 / moveDamper, _ball.DOScale(Vector3.Lerp(Vector3.one, maxVector3, .25f), duration / moveDamper).SetEase(Ease.InCubic))
                .Insert(duration * 7 / moveDamper, _ball.DOScale(Vector3.one, duration / moveDamper).SetEase(Ease.OutCubic));
            // The callback is hooked to the bounce sequence, so it fires after the last bounce,
            // which comes before the outer move finishes.
            if (callback != null)
            {
                ScaleSequence.OnComplete(callback);
            }
            ScaleSequence.Play();
            _animator.Play(string.Format(animationString, animationDirection.ToString()));
        }

        /// <summary>
        /// Callers must pass non-empty arrays of matching length, because positions[0] and
        /// durations[0] are read and each leg indexes both arrays.
        /// </summary>
        public void MoveToSeq(Vector2[] positions, float[] durations)
        {
            if (MoveSequence != null)
            {
                MoveSequence.Kill();
            }
            MoveSequence = DOTween.Sequence();

            RectTransform.DOKill();
            // The kick arc only covers the first leg; later legs slide without height.
            DoLongKickScale(RectTransform.anchoredPosition, positions[0], durations[0]);

            for (int i = 0; i < positions.Length; i++)
            {
                // Copied so that each closure captures its own leg index rather than the shared
                // loop variable.
                int index = i;
                MoveSequence.AppendCallback(() =>
                {
                    // This runs when the leg begins, so the angle is measured from where the
                    // previous leg ended.
                    PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, positions[index]));
                    _animator.Play(string.Format(animationString, animationDirection.ToString()));
                })
                    .Append(RectTransform.DOAnchorPos(positions[i], durations[i]).SetEase(Ease.Linear));
            }

            MoveSequence.Play();
        }

        /// <summary>
        /// A move longer than 250 units gets a lofted arc: for example (0,0)→(300,0) lifts the ball
        /// 50 above its current offset and scales it to 2 over the first half, then returns it over
        /// the second half. Shorter moves glide the ball back to zero offset and scale 1. The
        /// Animator direction is always taken from startPos to endPos.
        /// </summary>
        public void DoLongKickScale(Vector2 startPos,Vector2 endPos, float duration)
        {
            ScaleSequence.Kill();
            ScaleSequence = DOTween.Sequence();

            if (Vector2.Distance(startPos, endPos) > 250f)
            {
                 Vector2 lastPos = _ball.anchoredPosition;
                ScaleSequence.Append(_ball.DOAnchorPos(new Vector2(lastPos.x, lastPos.y + 50), duration / 2).SetEase(Ease.Linear))
                    .Append(_ball.DOAnchorPos(new Vector2(lastPos.x, lastPos.y), duration / 2).SetEase(Ease.Linear))
                     .Insert(0, _ball.DOScale(new Vector3(2f, 2f, 2f), duration / 2).SetEase(Ease.Linear))
                     .Insert(duration / 2, _ball.DOScale(new Vector3(1f, 1f, 1f), duration / 2).SetEase(Ease.Linear)).Play();
            }
            else
            {
                ScaleSequence.Append(_ball.DOAnchorPos(Vector2.zero, duration).SetEase(Ease.Linear))
                     .Insert(0, _ball.DOScale(new Vector3(1f, 1f, 1f), duration).SetEase(Ease.Linear)).Play();
            }
            PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(startPos, endPos));
            _animator.Play(string.Format(animationString, animationDirection.ToString()));
        }

        /// <summary>
        /// endHeightIndex sets both the ball offset (7.5 per step) and the x/y scale (1 + 0.3 per
        /// step). For example, index 2 gives offset 15 and scale 1.6, reached linearly over
        /// duration while the outer transform moves to endPos.
        /// </summary>
        public void DoKickWithHeight(Vector2 endPos,int startHeightIndex, int endHeightIndex, float duration)
        {
            RectTransform.DOKill();

            ScaleSequence.Kill();
            ScaleSequence = DOTween.Sequence();

            float multScale = 0.3f;
            float multPos = 7.5f;

             Vector2 pointPosition = new Vector2(0, multPos * endHeightIndex);

            RectTransform.DOAnchorPos(endPos, duration).SetEase(Ease.Linear).Play();

            Vector3 endScale = new Vector3(1 + multScale * endHeightIndex, 1 + multScale * endHeightIndex, 1f);

            ScaleSequence.Append(_ball.DOAnchorPos(pointPosition, duration).SetEase(Ease.Linear))
                .Insert(0, _ball.DOScale(endScale, duration).SetEase(Ease.Linear)).Play();

            PlayerAnimationDirection animationDirection = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, endPos));
            _animator.Play(string.Format(animationString, animationDirection.ToString()));
        }

        /// <summary>
        /// Like DoKickWithHeight with softer factors (5 and 0.2), and without moving the outer
        /// transform or changing the Animator: index 2 gives offset 10 and scale 1.4.
        /// </summary>
        public void DoScaleByHeight(int startHeightIndex, int endHeightIndex, float duration)
        {
            ScaleSequence.Kill();
            ScaleSequence = DOTween.Sequence();

            float multScale = 0.2f;
            float multPos = 5f;

            Vector2 pointPosition = new Vector2(0, multPos * endHeightIndex);

            Vector3 endScale = new Vector3(1 + multScale * endHeightIndex, 1 + multScale * endHeightIndex, 1f);

            ScaleSequence.Append(_ball.DOAnchorPos(pointPosition, duration).SetEase(Ease.Linear))
                .Insert(0, _ball.DOScale(endScale, duration).SetEase(Ease.Linear)).Play();

        }
 
        /// <summary>
        /// Only swaps the Animator state; running tweens keep going.
        /// </summary>
        public void StopAnimation()
        {
            _animator.Play("Idle");
        }

        /// <summary>
        /// Stops every tween layer and snaps the ball back to its rest offset and scale; the
        /// Animator state is left as it is.
        /// </summary>
        public void StopMovement()
        {
            RectTransform.DOKill();

            MoveSequence.Kill();
            ScaleSequence.Kill();

            _ball.anchoredPosition = Vector2.zero;
            _ball.localScale = Vector3.one;
        }


        /// <summary>
        /// Treats the arrays as keyframes. Index 0 is applied at once, then each following key gets
        /// an equal slice of duration/(n−1). With 3 keys and duration 1, that is two 0.5 s
        /// segments, with a sound after the second. Both arrays need the same non-zero length.
        /// </summary>
        public void DoScaleSeq(float[] scales,float[] positions, float duration)
        {
            _ball.anchoredPosition = new Vector2(_ball.anchoredPosition.x, positions[0]);
            _ball.localScale = new Vector2(scales[0], scales[0]);

            ScaleSequence.Kill();
            // The ball's current x offset is kept, so only the height changes.
            Vector2 startPos = _ball.anchoredPosition;
            ScaleSequence = DOTween.Sequence();
            for (int i = 1; i < scales.Length; i++)
            {
                ScaleSequence.Append(
                                 _ball.DOAnchorPos(new Vector2(startPos.x,
                                 positions[i]), duration / (scales.Length - 1))
                                 .SetEase(Ease.Linear)
                                );
                if (i % 2 == 0)
                {
                    ScaleSequence.AppendCallback(() => {
                        SoundManager.Instance.PlayEffect(SoundEffect.BallGrassHit);
                    });
                }
                ScaleSequence.Insert((i - 1) * duration / (scales.Length - 1),
                             _ball.DOScale(new Vector3(scales[i], scales[i], scales[i]), duration / (scales.Length - 1)).SetEase(Ease.Linear));
            }
            ScaleSequence.Play();
        }

        /// <summary>
        /// Tweens the ball from wherever it is now to one height and uniform scale, keeping its x
        /// offset.
        /// </summary>
        public void ScaleTo(float scale, float position, float duration)
        {
            ScaleSequence.Kill();

                Vector2 startPos = _ball.anchoredPosition;
                ScaleSequence = DOTween.Sequence()
                   .Append(_ball.DOAnchorPos(new Vector2(startPos.x, position), duration)
                                  .SetEase(Ease.Linear))
                               .Insert(0, _ball.DOScale(new Vector3(scale, scale, scale), duration).SetEase(Ease.Linear));
                ScaleSequence.Play();
        }
    }
}
