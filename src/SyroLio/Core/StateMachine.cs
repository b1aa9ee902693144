using System;
using UnityEngine;

namespace SyroLio.Core
{
    public interface IStateMachineContainer
    {
        void Next(StateCommand previousState);

        GameObject GameObject { get; }
    }

    /// <summary>
    /// Runs one state at a time on the container's game object. Applying a state stops the current
    /// one; when the current state finishes, the container is asked for the next.
    /// </summary>
    public class StateMachine
    {
        #region Fields

        private readonly IStateMachineContainer _container;

        #endregion

        #region Properties

        public event Action<StateMachine> Changed;

        public StateCommand State { get; private set; }

        #endregion

        #region Class constructors

        public StateMachine(IStateMachineContainer container)
        {
            _container = container;
        }

        #endregion

        #region Methods

        public T ApplyState<T>(params object[] args) where T : StateCommand, new()
        {
            return (T) ApplyState(typeof(T), args);
        }

        public StateCommand ApplyState(Type type, params object[] args)
        {
            var previous = State;
            State = null;
            if (previous != null)
                previous.Terminate(false);

            State = (StateCommand) MonoCommand.ExecuteOn(type, _container.GameObject, args);
            State.AsyncToken.AddResponder(new Responder<StateCommand>(OnStateFinished, OnStateFinished));
            Changed.SafeInvoke(this);
            return State;
        }

        private void OnStateFinished(StateCommand state)
        {
            // A state stopped by a newer one no longer leads anywhere.
            if (state == State)
                _container.Next(state);
        }

        #endregion
    }
}
