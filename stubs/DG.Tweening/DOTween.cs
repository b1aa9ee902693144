// Stand-in for DOTween (DG.Tweening): the static entry points, settings, controls and shortcut extensions.
using System;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, Lerp.Float);
        }

        /// <summary>
        /// Kills the tweens whose id or target is the given object; returns how many.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var tweens = TweenManager.Tweens.Where(t => t.IsActive && !t.IsSequenced && (Equals(t.Id, targetOrId) || Equals(t.Target, targetOrId))).ToList();
            foreach (var tween in tweens)
                tween.Kill(complete);
            return tweens.Count;
        }

        /// <summary>
        /// Tweens play from the moment they are made and nothing pauses them, so none is waiting to be started.
        /// </summary>
        public static int PlayAll()
        {
            // DOTween's PlayAll plays every paused tween and returns how many it played; this stub
            // plays nothing and always returns 0.
            return 0;
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// Calls back after the delay, in unscaled time when ignoreTimeScale is set.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var sequence = DOTween.Sequence().AppendInterval(delay).OnComplete(callback);
            sequence.IgnoreTimeScale = ignoreTimeScale;
            return sequence;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            // Returns the tween unchanged; in DOTween, Play resumes a paused tween, while here no
            // tween is ever paused.
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
                t.Kill(complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            return s.Place(s.Duration, t, null);
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            return s.Place(s.Duration, null, callback);
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.Duration += interval;
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            return s.Place(atPosition, t, null);
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteCallback = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnUpdateCallback = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.Delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.Id = id;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // DOTween also offers SetLoops with a LoopType such as Yoyo or Incremental; this stub
            // has no such overload, and each loop starts again from the start values.
            t.Loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.Target = target;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<float, float, FloatOptions> t, bool snapping)
        {
            t.Snapping = snapping;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Make(() => target.volume, v => target.volume = v, endValue, duration, target, Lerp.Float);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration, target, Lerp.Float, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(() => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, target, Lerp.Float, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, target, Lerp.Float, snapping);
        }

        /// <summary>
        /// Fast turns the short way to the end angles; FastBeyond360 turns through the whole difference.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tween = Make(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, target, Lerp.Vector3);
            if (mode == RotateMode.Fast)
                tween.AdjustEnd = (from, to) => new Vector3(from.x + ShortAngle(to.x - from.x), from.y + ShortAngle(to.y - from.y), from.z + ShortAngle(to.z - from.z));
            return tween;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(() => target.localScale, v => target.localScale = v, endValue, duration, target, Lerp.Vector3);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        internal static TweenerCore<T, T, FloatOptions> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, object target, Func<T, T, float, bool, T> lerp, bool snapping = false)
        {
            var tween = new TweenerCore<T, T, FloatOptions>(getter, setter, endValue, duration, lerp);
            tween.Snapping = snapping;
            tween.Target = target;
            return tween;
        }

        private static float ShortAngle(float angle)
        {
            angle %= 360;
            if (angle > 180)
                angle -= 360;
            else if (angle < -180)
                angle += 360;
            return angle;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target, Lerp.Vector2, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, target, Lerp.Vector2, snapping);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(() => target.alpha, a => target.alpha = a, endValue, duration, target, Lerp.Float);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, target, Lerp.Float);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(() => target.value, v => target.value = v, endValue, duration, target, Lerp.Float, snapping);
        }
    }

    internal static class Lerp
    {
        internal static float Float(float from, float to, float t, bool snapping)
        {
            float value = from + (to - from) * t;
            return snapping ? (float)Math.Round(value) : value;
        }

        internal static Vector2 Vector2(Vector2 from, Vector2 to, float t, bool snapping)
        {
            return new Vector2(Float(from.x, to.x, t, snapping), Float(from.y, to.y, t, snapping));
        }

        internal static Vector3 Vector3(Vector3 from, Vector3 to, float t, bool snapping)
        {
            return new Vector3(Float(from.x, to.x, t, snapping), Float(from.y, to.y, t, snapping), Float(from.z, to.z, t, snapping));
        }
    }
}
