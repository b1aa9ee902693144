// Stand-in for UnityEngine.MonoBehaviour, its messages (found by reflection as the engine finds them), coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _enableSent;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (_gameObject == null || !_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.StartCoroutine(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, routine, null);

        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, null, routine);

        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null, null);

        /// <summary>Calls the named method (any access level, no parameters) after <paramref name="time"/> seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            var method = Messages.Find(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            EngineLoop.ScheduleInvoke(this, method, time);
        }
    }

    /// <summary>Finds message methods on a component type as the engine does: by name, any access level, most derived first.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            lock (_cache)
            {
                if (_cache.TryGetValue((type, name), out var cached)) return cached;
                MethodInfo found = null;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.ContainsGenericParameters) continue;
                        var parameters = m.GetParameters();
                        if (parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType == typeof(bool)))
                        {
                            found = m;
                            if (parameters.Length == 0) break;
                        }
                    }
                }
                _cache[(type, name)] = found;
                return found;
            }
        }

        /// <summary>Sends a message if the component has it; an exception is logged, as the engine does, and the frame goes on.</summary>
        public static void Send(MonoBehaviour target, string name, bool argument = false)
        {
            var method = Find(target.GetType(), name);
            if (method == null) return;
            Call(target, method, argument);
        }

        public static void Call(MonoBehaviour target, MethodInfo method, bool argument = false)
        {
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }

    /// <summary>The order of Awake, OnEnable, Start, OnDisable and OnDestroy.</summary>
    internal static class Lifecycle
    {
        public static void Added(Component component)
        {
            if (!(component is MonoBehaviour mb)) return;
            EngineLoop.Register(mb);
            if (!mb._gameObject.activeInHierarchy) return;
            Awake(mb);
            if (mb._enabled && !mb._destroyed) Enable(mb);
        }

        public static void ActivationChanged(GameObject root, bool active)
        {
            foreach (var go in Affected(root))
            {
                foreach (var c in go._components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb._destroyed) continue;
                    if (active)
                    {
                        if (!mb._awoken) Awake(mb);
                        if (mb._enabled && go.activeInHierarchy) Enable(mb);
                    }
                    else
                    {
                        Disable(mb);
                        EngineLoop.StopCoroutines(mb, null, null);
                    }
                }
            }
        }

        private static IEnumerable<GameObject> Affected(GameObject go)
        {
            yield return go;
            foreach (var child in go._transform._children.ToArray())
            {
                if (!child._gameObject._activeSelf) continue;
                foreach (var d in Affected(child._gameObject)) yield return d;
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            mb._awoken = true;
            Messages.Send(mb, "Awake");
        }

        public static void Enable(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb._awoken || mb._enableSent) return;
            mb._enableSent = true;
            Messages.Send(mb, "OnEnable");
        }

        public static void Disable(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb._enableSent) return;
            mb._enableSent = false;
            Messages.Send(mb, "OnDisable");
        }

        public static void Destroying(MonoBehaviour mb)
        {
            Disable(mb);
            EngineLoop.StopCoroutines(mb, null, null);
            EngineLoop.CancelInvokes(mb);
            if (mb._awoken) Messages.Send(mb, "OnDestroy");
        }
    }

    #region Yield instructions

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A yield instruction that holds the coroutine while <see cref="keepWaiting"/> is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset() { }
    }

    /// <summary>Work finishing later (a web request, a load); a coroutine yielding it resumes once it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private volatile bool _isDone;

        public bool isDone
        {
            get => _isDone;
            protected set => _isDone = value;
        }

        /// <summary>
        /// Only 0 or 1 in this stub, unlike Unity, which reports fractions while the work runs.
        /// </summary>
        public float progress => _isDone ? 1f : 0f;
    }

    /// <summary>A running coroutine: a stack of iterators (nested ones on top) and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitingFor;
        private float _resumeAt;
        internal int _lastFrame = -1;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
            _stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame => _waitingFor is WaitForEndOfFrame;

        internal bool CanResume(bool endOfFrame)
        {
            if (_done) return false;
            if (endOfFrame) return WaitsForEndOfFrame;
            if (WaitsForEndOfFrame || _lastFrame == Time.frameCount) return false;
            switch (_waitingFor)
            {
                case WaitForSeconds _: return Time.time >= _resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c._done;
                default: return true;
            }
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Advance()
        {
            _lastFrame = Time.frameCount;
            _waitingFor = null;
            while (_stack.Count > 0)
            {
                var top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!moved)
                {
                    _stack.Pop();
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (yielded is Coroutine other && other._done) continue;
                if (yielded is WaitForSeconds wait) _resumeAt = Time.time + wait._seconds;
                _waitingFor = yielded;
                return;
            }
            _stack.Clear();
            _done = true;
        }

        internal void Stop()
        {
            _stack.Clear();
            _done = true;
        }
    }

    #endregion
}
