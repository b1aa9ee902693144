/*
 * Drives one player figure in a mini-game window: it recolors the sprite through a 256-by-1 lookup
 * texture handed to a private copy of the image's material, moves it with DOTween
 * anchored-position tweens, and picks Animator states by joining an animation name with a facing
 * direction. Init must run first, since SwapColor and the release step rely on the texture and
 * array it creates. Delayed animation plays carry the figure itself as their DOTween id, while
 * moves and their delayed calls target the RectTransform. This split lets StopDelayedAnimations
 * and StopMovement cancel the two groups separately. A celebration route lives in one reusable
 * sequence.
 */
using System.Linq;
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components
{
    public class PlayerMiniGameComponent : MGComponent
    {
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private Image img;
        /// <summary>
        /// Lookup texture built in InitColorSwapTex; a non-null value also tells OnReleaseResources
        /// that Init ran.
        /// </summary>
        private Texture2D mColorSwapTex;
        private Color[] mSpriteColors;

        public PlayerAnimations CurrentAnimation;
        public PlayerAnimationDirection CurrentDirection;

        private Sequence MoveSequence;
        
        /// <summary>
        /// Filled lazily by the RectTransform property on first access.
        /// </summary>
        private RectTransform _cachedRectTransform;

        public PlayerMiniGameComponent()
        {
        }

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

        /// <summary>
        /// Slots 252 to 255 all get the same color, and a single Apply uploads them together. The
        /// figure then starts at once in the idle state facing top.
        /// </summary>
        public void Init(Color color)
        {
            InitColorSwapTex();
            SwapColor(255, color);
            SwapColor(254, color);
            SwapColor(253, color);
            SwapColor(252, color);
            mColorSwapTex.Apply();
            PlayAnimation(PlayerAnimations.Idle, PlayerAnimationDirection.Top);
        }

        /// <summary>
        /// Copying the material first keeps the swap texture off any material this image shares
        /// with others. Point filtering stops neighbouring slots from blending. Every slot starts
        /// fully transparent.
        /// </summary>
        public void InitColorSwapTex()
        {
            var mat = new Material(img.material);
            img.material = mat;
            var tex = new Texture2D(256, 1, TextureFormat.ARGB32, false, false);
            tex.filterMode = FilterMode.Point;
            for (var i = 0; i < tex.width; i++)
            {
                tex.SetPixel(i, 0, new Color(0, 0, 0, 0));
            }

            tex.Apply();
            img.material.SetTexture("_SwapTex", tex);
            mSpriteColors = new Color[tex.width];
            mColorSwapTex = tex;
        }

        /// <summary>
        /// The index must be 0 to 255, because the array and the texture are 256 wide. This only
        /// writes the pixel in memory; Init's Apply call uploads it.
        /// </summary>
        public void SwapColor(int index, Color color)
        {
            mSpriteColors[index] = color;
            mColorSwapTex.SetPixel(index, 0, color);
        }


        public void MoveTo(Vector2 newPos, float duration, bool isSlowRun = false, float delay = 0, bool isWaitFinish = false)
        {
            // With a delay, the animator's remaining clip time is read when the delay ends, not
            // when MoveTo is called.
            if (delay > 0)
            {
                DOVirtual.DelayedCall(delay,() =>
                {
                    float otherDelay = 0f;
                    
                    if (isWaitFinish)
                    {
                        float animatorDelayTime;
                        // Remaining time of the current layer-0 clip: a 2 s clip at normalizedTime
                        // 2.25 has played 0.25 × 2 = 0.5 s of this loop, so 1.5 s are left.
                        animatorDelayTime  =
                            _animator.GetCurrentAnimatorStateInfo(0).length  -
                            _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 * _animator.GetCurrentAnimatorStateInfo(0).length;
                        if (animatorDelayTime > 0)
                        {
                            otherDelay += animatorDelayTime;
                        }
                    }
                    
                    MoveAction(newPos, duration, isSlowRun, otherDelay);
                }).SetTarget(RectTransform).Play();
            }
            else
            {
                float otherDelay = 0f;
                    
                if (isWaitFinish)
                {
                    float animatorDelayTime;
                    animatorDelayTime  =
                        _animator.GetCurrentAnimatorStateInfo(0).length  -
                        _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 * _animator.GetCurrentAnimatorStateInfo(0).length;
                    if (animatorDelayTime > 0)
                    {
                        otherDelay += animatorDelayTime;
                    }
                }
                    
                // The extra delay only postpones the run animation; MoveAction starts the position
                // tween at once.
                MoveAction(newPos, duration, isSlowRun, otherDelay);
            }
        }

        private void MoveAction(Vector2 newPos, float duration, bool isSlowRun = false, float delay = 0)
        {
            // The tween starts right away and moves linearly. The direction and start point below
            // are read in this same call, from the position the move sets out from.
            RectTransform.DOAnchorPos(newPos, duration).SetEase(Ease.Linear).Play();
            var dir = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, newPos));
            var startPos = RectTransform.anchoredPosition;

            if (delay > 0)
            {
                DOVirtual.DelayedCall(delay, () =>
                {
                    // Speed in anchored units per second decides the gait; above 1 unit per second
                    // is a fast run unless a slow run is forced. The distance is the whole move's,
                    // from where the tween started. A zero duration divides by zero.
                    if (Vector2.Distance(startPos, newPos)/duration > 1f && !isSlowRun)
                    {
                        CrossFadeAnimation(PlayerAnimations.FastRun, dir);
                    }
                    else
                    {
                        CrossFadeAnimation(PlayerAnimations.SlowRun, dir);
                    }
                }).SetTarget(RectTransform).Play();
            }
            else
            {
                // Example: 300 units over 2 s is 150 units per second, so this gives FastRun
                // unless isSlowRun is set.
                if (Vector2.Distance(RectTransform.anchoredPosition, newPos)/duration > 1f && !isSlowRun)
                {
                    CrossFadeAnimation(PlayerAnimations.FastRun, dir);
                }
                else
                {
                    CrossFadeAnimation(PlayerAnimations.SlowRun, dir);
                }
            }
        }

        /// <summary>
        /// The state name is the animation name followed by the direction name. CurrentAnimation
        /// and CurrentDirection change at call time, even when the play itself is delayed.
        /// </summary>
        public void PlayAnimation(PlayerAnimations anim, PlayerAnimationDirection dir, float delay = 0, bool isWaitFinish = false)
        {
            float otherDelay = delay;
                    
            if (isWaitFinish)
            {
                float animatorDelayTime;
                animatorDelayTime  =
                    _animator.GetCurrentAnimatorStateInfo(0).length  -
                    _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 * _animator.GetCurrentAnimatorStateInfo(0).length;
                if (animatorDelayTime > 0)
                {
                    // With waiting on, the longer of the two waits wins: a delay of 0.5 s with 1.5
                    // s left in the clip gives 1.5 s.
                    otherDelay = otherDelay > animatorDelayTime ? otherDelay : animatorDelayTime;
                }
            }
            
            CurrentAnimation = anim;
            CurrentDirection = dir;
            if (otherDelay > 0)
            {
                // Delayed plays are tagged with this figure as id so StopDelayedAnimations can cancel
                // them all together.
                DOVirtual.DelayedCall(otherDelay, () => { _animator.Play(anim + dir.ToString()); }).SetId(this).Play();
            }
            else
            {
                _animator.Play(anim + dir.ToString());
            }
        }

        /// <summary>
        /// Here direction is a point, not a heading; the facing is the angle from the figure's
        /// current position to that point.
        /// </summary>
        public void PlayAnimation(PlayerAnimations anim, Vector2 direction, float delay = 0, bool isWaitFinish = false)
        {
            float otherDelay = delay;
                    
            if (isWaitFinish)
            {
                float animatorDelayTime;
                animatorDelayTime  =
                    _animator.GetCurrentAnimatorStateInfo(0).length  -
                    _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 * _animator.GetCurrentAnimatorStateInfo(0).length;
                if (animatorDelayTime > 0)
                {
                    otherDelay = otherDelay > animatorDelayTime ? otherDelay : animatorDelayTime;
                }
            }
            
            var dir = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, direction));
            // The wait is already folded into otherDelay, so it is passed on without isWaitFinish
            // and is not measured twice.
            PlayAnimation(anim, dir, otherDelay);
        }
        
        /// <summary>
        /// Plays a state named by the animation alone and leaves CurrentDirection unchanged.
        /// </summary>
        public void PlayAnimation(PlayerAnimations anim, float delay = 0, bool isWaitFinish = false)
        {
            float otherDelay = delay;
                    
            if (isWaitFinish)
            {
                float animatorDelayTime;
                animatorDelayTime  =
                    _animator.GetCurrentAnimatorStateInfo(0).length  -
                    _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 * _animator.GetCurrentAnimatorStateInfo(0).length;
                if (animatorDelayTime > 0)
                {
                    otherDelay = otherDelay > animatorDelayTime ? otherDelay : animatorDelayTime;
                }
            }
            
            CurrentAnimation = anim;
            if (otherDelay > 0)
            {
                DOVirtual.DelayedCall(otherDelay, () => { _animator.Play(anim.ToString()); }).SetId(this).Play();
            }
            else
            {
                _animator.Play(anim.ToString());
            }
        }
        
        /// <summary>
        /// Always immediate and untagged, so StopDelayedAnimations does not affect it. It blends
        /// into the new state over a 0.1 normalized transition.
        /// </summary>
        public void CrossFadeAnimation(PlayerAnimations anim, PlayerAnimationDirection dir)
        {
            CurrentAnimation = anim;
            CurrentDirection = dir;
            _animator.CrossFade(anim.ToString()+dir, 0.1f);
        }

        /// <summary>
        /// The durations array must be at least as long as positions; leg i moves to positions[i]
        /// over durations[i]. With no positions, the sequence holds at most the waiting interval.
        /// </summary>
        public void Celebration(Vector2[] positions, float[] durations, bool isWaitFinish = false)
        {
            // An earlier celebration is killed before the new sequence replaces the field.
            MoveSequence.Kill();
            MoveSequence = DOTween.Sequence();
            
            if (isWaitFinish)
            {
                float animatorDelayTime;
                animatorDelayTime  =
                    _animator.GetCurrentAnimatorStateInfo(0).length  -
                    _animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 * _animator.GetCurrentAnimatorStateInfo(0).length;
                if (animatorDelayTime > 0)
                {
                    MoveSequence.AppendInterval(animatorDelayTime);
                }
            }
            
            
            for (int i = 0; i < positions.Length; i++)
            {
                // The loop index is copied so that each callback reads its own leg's target.
                int index = i;
                MoveSequence
                    .AppendCallback(() =>
                    {
                        // This runs when the leg begins, so the facing comes from where the
                        // previous leg ended.
                        var dir = MatchService.DirectionByAngle(VectorUtils.TwoPointsAngle(RectTransform.anchoredPosition, positions[index]));
                        CrossFadeAnimation(PlayerAnimations.Celebration, dir);
                    })
                    .Append(RectTransform.DOAnchorPos(positions[i], durations[i]).SetEase(Ease.Linear));
            }

            MoveSequence.Play();
        }

        public void StopMovement()
        {
            if (MoveSequence != null)
            {
                // Passing false kills the sequence without jumping to its end, so the figure stays
                // where it was stopped. The animator keeps its current state.
                MoveSequence.Kill(false);
            }

            // Also kills any loose DOAnchorPos tweens started by MoveTo, and its delayed calls that
            // start the move or switch run animations.
            RectTransform.DOKill(false);
        }

        public void StopDelayedAnimations()
        {
            // Cancels this figure's delayed plays, which carry it as their id.
            DOTween.Kill(this, false);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // The material copy and swap texture made by Init are this figure's own.
            if (mColorSwapTex != null)
            {
                // When the texture exists, img.material is the copy made in InitColorSwapTex, so
                // destroying it leaves the shared original untouched.
                Destroy(img.material);
                Destroy(mColorSwapTex);
            }
        }
    }
}
