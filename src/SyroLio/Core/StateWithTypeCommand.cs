using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// A state bound to a controller: args[0] when it is a T, otherwise the T beside the state on
    /// its game object.
    /// </summary>
    public abstract class StateWithTypeCommand<T> : StateCommand where T : Component
    {
        private T _controller;

        public T Controller
        {
            get
            {
                if (null == _controller)
                {
                    _controller = GetComponent<T>();
                }
                return _controller;
            }
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            if (args.Length > 0 && args[0] is T)
                _controller = (T) args[0];
        }

        protected sealed override void OnReleaseResources()
        {
            base.OnReleaseResources();
            OnReleaseResourcesWithModel();
        }

        protected virtual void OnReleaseResourcesWithModel() { }
    }
}
