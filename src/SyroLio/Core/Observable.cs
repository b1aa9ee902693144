using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
    public interface IObserver
    {
        void OnObjectChanged(Observable observable);
    }

    public interface IObservable
    {
        void AddObserver(IObserver observer);

        void RemoveObserver(IObserver observer);

        void SetChanged();
    }

    /// <summary>
    /// SetChanged notifies every observer at once, in the order they were added. The observer list
    /// is never serialized.
    /// </summary>
    [Serializable]
    public class Observable : IObservable
    {
        [NonSerialized]
        private List<IObserver> _observers;

        public void AddObserver(IObserver observer)
        {
            if (_observers == null)
                _observers = new List<IObserver>();

            if (!_observers.Contains(observer))
                _observers.Add(observer);
        }

        public void RemoveObserver(IObserver observer)
        {
            if (_observers != null)
                _observers.Remove(observer);
        }

        /// <summary>
        /// Observers added or removed while notifying take effect from the next call.
        /// </summary>
        public void SetChanged()
        {
            if (_observers == null)
                return;

            foreach (var observer in _observers.ToArray())
            {
                observer.OnObjectChanged(this);
            }
        }
    }
}
