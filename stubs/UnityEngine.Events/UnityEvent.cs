// Stand-in for UnityEngine.Events (UnityEngine.CoreModule): UnityEvent, UnityEvent<T0> and their listener delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners added at run time, called in the order they were added.
    /// </summary>
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _listeners = new List<Delegate>();

        protected void Add(Delegate listener)
        {
            _listeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            // Only the first matching copy is removed, so a listener added twice still runs once;
            // Unity's RemoveListener removes every runtime call with the same target and method.
            _listeners.Remove(listener);
        }

        protected void InvokeAll(Action<Delegate> call)
        {
            foreach (var listener in _listeners.ToArray())
                call(listener);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Remove(call);
        }

        public void Invoke()
        {
            InvokeAll(d => ((UnityAction)d)());
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(d => ((UnityAction<T0>)d)(arg0));
        }
    }
}
