// Stand-in for DOTween (DG.Tweening): tweens, tweeners and sequences, played by the engine frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public abstract class ABSSequentiable
    {
    }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Tweens one value from what the getter returns when it starts to an end value, through the setter.
    /// </summary>
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T1> _getter;
        private readonly DOSetter<T1> _setter;
        private readonly T1 _endValue;
        private readonly Func<T1, T1, float, bool, T1> _lerp;
        private T1 _startValue;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T1 endValue, float duration, Func<T1, T1, float, bool, T1> lerp)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
            Duration = duration;
            TweenManager.Add(this);
        }

        internal bool Snapping { get; set; }

        /// <summary>Changes the end value once, on start (used to pick the rotation path).</summary>
        internal Func<T1, T1, T1> AdjustEnd { get; set; }

        private T1 End { get; set; }

        internal override void Startup()
        {
            _startValue = _getter();
            End = AdjustEnd != null ? AdjustEnd(_startValue, _endValue) : _endValue;
        }

        internal override void ApplyLoop(float time)
        {
            float ratio = Duration > 0 ? Mathf.Clamp(time / Duration, 0, 1) : 1;
            _setter(_lerp(_startValue, End, Easing.Evaluate(EaseType, ratio), Snapping));
        }

        internal override void RewindValues()
        {
            _setter(_startValue);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// Empty in this stub; DOTween's FloatOptions holds the snapping flag, which here is kept on
    /// TweenerCore.Snapping instead.
    /// </summary>
    public struct FloatOptions
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease has many more curves; only these five are defined here.
    /// </summary>
    public enum Ease
    {
        Linear,
        InCubic,
        OutCubic,
        OutQuad,
        OutSine
    }

    /// <summary>
    /// DOTween also has WorldAxisAdd and LocalAxisAdd; only these two modes exist here.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// A tween: waits its delay, starts, plays its loops over the frame loop's time and fires its callbacks.
    /// Tweens play from the frame they are made in and are killed once complete.
    /// </summary>
    public abstract class Tween : ABSSequentiable
    {
        private bool _started;
        private int _completedLoops;
        private float _elapsed;

        internal float Delay { get; set; }
        internal float Duration { get; set; }
        internal int Loops { get; set; } = 1;
        internal Ease EaseType { get; set; } = Ease.OutQuad;
        internal object Id { get; set; }
        internal object Target { get; set; }
        internal bool IgnoreTimeScale { get; set; }
        internal TweenCallback OnCompleteCallback { get; set; }
        internal TweenCallback OnUpdateCallback { get; set; }
        internal bool IsActive { get; private set; } = true;
        internal bool IsSequenced { get; set; }

        /// <summary>Delay plus every loop (nested infinite loops count once).</summary>
        internal float FullDuration
        {
            get { return Delay + Duration * Math.Max(Loops, 1); }
        }

        internal abstract void Startup();

        /// <summary>Applies the time inside the current loop.</summary>
        internal abstract void ApplyLoop(float time);

        internal virtual void RestartLoop()
        {
        }

        internal abstract void RewindValues();

        /// <summary>Goes back to the start values, when a looping sequence restarts.</summary>
        internal void Rewind()
        {
            if (!_started)
                return;
            _completedLoops = 0;
            RewindValues();
        }

        internal void Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            if (Goto(_elapsed))
                Kill();
        }

        /// <summary>
        /// Moves to the given time from the tween's own start (delay included); true once it has completed.
        /// </summary>
        internal bool Goto(float time)
        {
            if (time < Delay || !IsActive)
                return false;
            if (!_started)
            {
                _started = true;
                Startup();
            }

            float t = time - Delay;
            int loops = Loops < 0 && IsSequenced ? 1 : Loops;
            int loop = Duration > 0 ? (int)Math.Min(t / Duration, int.MaxValue - 1) : Math.Max(loops, 0);
            bool finished = loops >= 0 && loop >= loops;
            if (finished)
                loop = loops;

            while (_completedLoops < loop && IsActive)
            {
                ApplyLoop(Duration);
                _completedLoops++;
                if (loops < 0 || _completedLoops < loops)
                    RestartLoop();
            }
            if (!IsActive)
                return true;
            if (!finished)
                ApplyLoop(t - loop * Duration);

            Invoke(OnUpdateCallback);
            if (finished && IsActive)
                Invoke(OnCompleteCallback);
            return finished;
        }

        internal void Kill(bool complete)
        {
            if (!IsActive || IsSequenced)
                return;
            if (complete)
            {
                if (Loops < 0)
                    Loops = _completedLoops + 1;
                Goto(FullDuration);
            }
            Kill();
        }

        private void Kill()
        {
            IsActive = false;
            TweenManager.Remove(this);
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogError("Error in a tween callback: " + e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// Tweens and callbacks placed on one time line.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Item> _items = new List<Item>();

        internal Sequence()
        {
            EaseType = Ease.Linear;
            TweenManager.Add(this);
        }

        internal Sequence Place(float time, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.IsSequenced = true;
                TweenManager.Remove(tween);
            }
            var item = new Item { Time = time, Tween = tween, Callback = callback };
            int i = _items.Count;
            while (i > 0 && _items[i - 1].Time > time)
                i--;
            _items.Insert(i, item);
            Duration = Math.Max(Duration, time + (tween != null ? tween.FullDuration : 0));
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void ApplyLoop(float time)
        {
            foreach (var item in _items.ToArray())
            {
                if (!IsActive)
                    return;
                if (item.Done || time < item.Time)
                    continue;
                if (item.Tween == null)
                {
                    item.Done = true;
                    Invoke(item.Callback);
                }
                else
                {
                    item.Done = item.Tween.Goto(time - item.Time);
                }
            }
        }

        internal override void RewindValues()
        {
            RestartLoop();
        }

        internal override void RestartLoop()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].Done = false;
                if (_items[i].Tween != null)
                    _items[i].Tween.Rewind();
            }
        }

        private sealed class Item
        {
            public float Time;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Done;
        }
    }

    /// <summary>
    /// The running tweens, advanced once a frame by the engine loop after the scripts' Update.
    /// </summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _component;

        static TweenManager()
        {
            EngineLoop.Updated += Update;
        }

        internal static IEnumerable<Tween> Tweens
        {
            get { return _tweens.ToArray(); }
        }

        internal static void Add(Tween tween)
        {
            // DOTween keeps its [DOTween] object across scene loads with DontDestroyOnLoad; this
            // stub does not, so the object is destroyed with the scene and its OnDestroy clears
            // every tween.
            if (_component == null)
                _component = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            _tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Clear()
        {
            _tweens.Clear();
        }

        private static void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.IsActive || tween.IsSequenced)
                    continue;
                // A tween whose target object was destroyed is dropped, as the library's safe mode does.
                if (tween.Target is UnityEngine.Object target && target == null)
                {
                    tween.Kill(false);
                    continue;
                }
                try
                {
                    tween.Advance(tween.IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("A tween failed and was killed: " + e);
                    tween.Kill(false);
                }
            }
        }
    }

    /// <summary>
    /// The library's scene object; when the scene is torn down (the engine's Reset) its tweens go with it.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void OnDestroy()
        {
            TweenManager.Clear();
        }
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.OutQuad:
                    return -t * (t - 2);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                default:
                    return t;
            }
        }
    }
}
