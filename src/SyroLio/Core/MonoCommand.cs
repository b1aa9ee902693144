using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// T must be the deriving type itself, so the token can hand responders the concrete command.
    /// </summary>
    public abstract class MonoCommand<T> : MonoCommand where T : MonoCommand<T>, new()
    {
        public MonoCommand()
        {
            // The token exists from construction, so responders can be attached before the command
            // finishes.
            AsyncToken = new AsyncToken<T>((T) this);
        }

        public AsyncToken<T> AsyncToken { get; private set; }

        /// <summary>
        /// Sealed so every finish goes through the token: success fires the response, failure fires
        /// the fault.
        /// </summary>
        protected sealed override void OnFinishCommand(bool success = true)
        {
            if (success)
            {
                AsyncToken.FireResponse();
            }
            else
            {

                AsyncToken.FireFault();
            }
        }
    }

}

namespace SyroLio.Core
{
    /// <summary>
    /// A command is a component: ExecuteOn adds it to a game object, OnStart receives the arguments
    /// on the component's Start, and finishing removes it again.
    /// </summary>
    public abstract class MonoCommand : MGScheduledMonoBehaviour
    {
        #region Fields

        private static readonly Dictionary<Type, GameObject> CachedHosts = new Dictionary<Type, GameObject>();

        private object[] _args;
        private bool _ownsGameObject;

        #endregion

        #region Properties

        public bool IsRunning { get; private set; }

        public bool FinishedWithSuccess { get; private set; }

        #endregion

        #region Class constructors

        protected MonoCommand() { }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a T to the target and starts it with the arguments.
        /// </summary>
        public static T ExecuteOn<T>(GameObject target, params object[] args) where T : MonoCommand, new()
        {
            return (T) ExecuteOn(typeof(T), target, args);
        }

        public static MonoCommand ExecuteOn(Type type, GameObject target, params object[] args)
        {
            var command = (MonoCommand) target.AddComponent(type);
            command._args = args ?? new object[0];
            command.IsRunning = true;
            return command;
        }

        /// <summary>
        /// Runs T on a game object of its own: an application-scoped command lives under the shared
        /// singleton object, others in the scene. A MonoCommandCache command keeps its game object
        /// after finishing and the next Execute of that type reuses it.
        /// </summary>
        public static T Execute<T>(params object[] args) where T : MonoCommand, new()
        {
            var type = typeof(T);
            var cached = type.IsDefined(typeof(MonoCommandCache), true);

            GameObject host;
            if (!cached || !CachedHosts.TryGetValue(type, out host) || host == null)
            {
                host = new GameObject(type.Name);
                var scope = (MonoCommandScopeAttribute) Attribute.GetCustomAttribute(type, typeof(MonoCommandScopeAttribute), true);
                if (scope != null && scope.IsApplication)
                    host.transform.parent = MonoSingleton.GetMGGameObject().transform;
                if (cached)
                    CachedHosts[type] = host;
            }

            var command = ExecuteOn<T>(host, args);
            command._ownsGameObject = !cached;
            return command;
        }

        protected abstract void OnStart(object[] args);

        protected virtual void OnFinishCommand(bool success = true) { }

        /// <summary>
        /// Finishing more than once has no effect.
        /// </summary>
        protected void FinishCommand(bool success = true)
        {
            if (!IsRunning)
                return;

            IsRunning = false;
            FinishedWithSuccess = success;
            OnFinishCommand(success);

            if (_ownsGameObject)
                Destroy(gameObject);
            else
                Destroy(this);
        }

        public void Terminate(bool success)
        {
            FinishCommand(success);
        }

        /// <summary>
        /// Trigger attributes see the start first, then the command starts.
        /// </summary>
        protected sealed override void Start()
        {
            base.Start();
            if (!IsRunning)
                return;

            foreach (MonoCommandTriggerAttribute trigger in GetType().GetCustomAttributes(typeof(MonoCommandTriggerAttribute), true))
            {
                trigger.OnCommandStart(this, _args);
            }

            OnStart(_args);
        }

        /// <summary>
        /// A command released while running stops without reporting.
        /// </summary>
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            IsRunning = false;
        }

        #endregion
    }
}
