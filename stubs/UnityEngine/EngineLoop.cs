// Stand-in for the Unity player loop: runs frames (messages, invokes, coroutines, the Updated hook, end-of-frame destroys) and Time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's frames: Start, Update, due invokes and coroutines, <see cref="Updated"/>, LateUpdate,
    /// end-of-frame coroutines, then the destroys of the frame.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>The frame length of <see cref="Run"/> and the pace of <see cref="RunRealtime"/>.</summary>
        public const float FrameTime = 1f / 30f;

        private static readonly HashSet<GameObject> _objects = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour target, MethodInfo method, float time)> _invokes = new List<(MonoBehaviour, MethodInfo, float)>();
        private static readonly List<(Object target, float time)> _destroys = new List<(Object, float)>();
        private static volatile bool _quitRequested;

        /// <summary>Raised each frame after the MonoBehaviours' Update and before their LateUpdate.</summary>
        public static event Action Updated;

        internal static IEnumerable<GameObject> SceneObjects
            => _objects.Where(go => !go._destroyed && !go._transform.root._gameObject._isAsset).ToArray();

        internal static bool QuitRequested
        {
            get => _quitRequested;
            set => _quitRequested = value;
        }

        #region Frames

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            _behaviours.RemoveAll(mb => mb._destroyed);

            foreach (var mb in _behaviours.ToArray())
            {
                if (mb._started || mb._destroyed || !mb.isActiveAndEnabled) continue;
                mb._started = true;
                Messages.Send(mb, "Start");
            }
            SendToAll("Update");

            foreach (var invoke in _invokes.Where(i => i.time <= Time.time).ToArray())
            {
                _invokes.Remove(invoke);
                if (!invoke.target._destroyed) Messages.Call(invoke.target, invoke.method);
            }
            ResumeCoroutines(false);

            foreach (var handler in Updated?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    ((Action)handler)();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            SendToAll("LateUpdate");
            ResumeCoroutines(true);

            foreach (var destroy in _destroys.Where(d => d.time <= Time.time).ToArray())
            {
                _destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }
        }

        /// <summary>Runs <paramref name="seconds"/> of fixed 1/30 s frames at once.</summary>
        public static void Run(float seconds)
        {
            // Unlike Unity, whose frames follow the real clock, this runs fixed frames of
            // FrameTime at once: 1 second gives 30 frames and 0.1 gives 3, and the small
            // subtraction keeps float error (such as 30.000001) from rounding up to an extra
            // frame.
            var frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (var i = 0; i < frames; i++) Step(FrameTime);
        }

        /// <summary>
        /// Runs frames in real time, about 30 a second, while <paramref name="keepRunning"/> says so and nothing
        /// called Application.Quit; then sends the quit messages.
        /// </summary>
        public static void RunRealtime(Func<bool> keepRunning)
        {
            var clock = Stopwatch.StartNew();
            var last = clock.Elapsed.TotalSeconds;
            while (!_quitRequested && keepRunning())
            {
                var now = clock.Elapsed.TotalSeconds;
                // Each frame is capped at one third of a second, like Unity's default maximum
                // delta time, but here the unscaled delta is capped too, where Unity's
                // unscaledDeltaTime keeps the real elapsed time.
                Step((float)Math.Min(now - last, 1d / 3d));
                last = now;
                var spare = FrameTime - (clock.Elapsed.TotalSeconds - now);
                if (spare > 0) Thread.Sleep(TimeSpan.FromSeconds(spare));
            }
            SendQuit();
        }

        /// <summary>Sends OnApplicationPause(true) and OnApplicationQuit to every live MonoBehaviour.</summary>
        public static void SendQuit()
        {
            foreach (var mb in _behaviours.ToArray()) if (!mb._destroyed && mb._awoken) Messages.Send(mb, "OnApplicationPause", true);
            foreach (var mb in _behaviours.ToArray()) if (!mb._destroyed && mb._awoken) Messages.Send(mb, "OnApplicationQuit");
        }

        /// <summary>Destroys every object and clears the engine's state: time, input, loaded resources.</summary>
        public static void Reset()
        {
            // Objects made while others are destroyed (a singleton asked for again) go too.
            GameObject[] roots;
            while ((roots = _objects.Where(go => go._transform._parent == null).ToArray()).Length > 0)
            {
                foreach (var go in roots) DestroyNow(go);
            }
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            _quitRequested = false;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
        }

        private static void SendToAll(string message)
        {
            foreach (var mb in _behaviours.ToArray())
            {
                if (mb._started && !mb._destroyed && mb.isActiveAndEnabled) Messages.Send(mb, message);
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (coroutine.CanResume(endOfFrame)) coroutine.Advance();
            }
            _coroutines.RemoveAll(c => c._done);
        }

        #endregion

        #region Registry

        internal static void Register(GameObject go) => _objects.Add(go);

        internal static void Register(MonoBehaviour mb) => _behaviours.Add(mb);

        internal static void StartCoroutine(Coroutine coroutine)
        {
            coroutine.Advance();
            if (!coroutine._done) _coroutines.Add(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner, System.Collections.IEnumerator routine, Coroutine handle)
        {
            foreach (var c in _coroutines)
            {
                if (c._owner != owner && !ReferenceEquals(c._owner, owner)) continue;
                if (routine != null && !ReferenceEquals(c._routine, routine)) continue;
                if (handle != null && !ReferenceEquals(c, handle)) continue;
                c.Stop();
            }
        }

        internal static void ScheduleInvoke(MonoBehaviour target, MethodInfo method, float delay)
            => _invokes.Add((target, method, Time.time + delay));

        internal static void CancelInvokes(MonoBehaviour target) => _invokes.RemoveAll(i => ReferenceEquals(i.target, target));

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target._destroyPending && delay <= 0f) return;
            if (delay <= 0f) target._destroyPending = true;
            _destroys.Add((target, Time.time + Math.Max(delay, 0f)));
        }

        internal static void DestroyNow(Object target)
        {
            if (target._destroyed) return;
            switch (target)
            {
                case GameObject go:
                    var all = go.Walk(true).ToList();
                    all.ForEach(each => each._destroying = true);
                    if (go.activeInHierarchy) Lifecycle.ActivationChanged(go, false);
                    foreach (var each in all)
                    {
                        foreach (var mb in each._components.OfType<MonoBehaviour>().ToArray())
                        {
                            if (!mb._destroyed) Lifecycle.Destroying(mb);
                        }
                    }
                    go._transform._parent?._children.Remove(go._transform);
                    go._transform._parent = null;
                    foreach (var each in all)
                    {
                        each._destroyed = true;
                        foreach (var c in each._components) c._destroyed = true;
                        _objects.Remove(each);
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component component:
                    if (component is MonoBehaviour behaviour)
                    {
                        Lifecycle.Destroying(behaviour);
                    }
                    component._gameObject._components.Remove(component);
                    component._destroyed = true;
                    break;
                default:
                    target._destroyed = true;
                    break;
            }
        }

        #endregion
    }

    public static class Time
    {
        /// <summary>Scaled seconds since the start (or the last <see cref="EngineLoop.Reset"/>) at this frame's start.</summary>
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Any value is stored here, negatives included, while Unity rejects a time scale outside 0
        /// to 100.
        /// </summary>
        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
