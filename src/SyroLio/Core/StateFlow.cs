/*
 * Maps each state command type to the state types to apply next on success and on failure, and
 * applies them through the state machine. Next looks up the pair for the finished command's exact
 * type and passes this flow's container as the only argument to the next state. The flow also
 * serves as a container itself by forwarding GameObject to the wrapped one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyroLio.Core
{
    public sealed class StateFlow : IStateMachineContainer
    {
        private readonly List<NextStatePair> _stateFlow;
        private readonly IStateMachineContainer _container;
        private readonly StateMachine _stateMachine;

        public StateFlow(IStateMachineContainer container, StateMachine stateMachine)
        {
            _stateFlow = new List<NextStatePair>();
            _container = container;
            _stateMachine = stateMachine;
        }

        public void Add(NextStatePair pair)
        {
            _stateFlow.Add(pair);
        }

        /// <summary>
        /// Does nothing for a null command or for a type that has no pair. A subclass does not
        /// match its base type's pair, and when several pairs share one type, Find takes the first
        /// one added.
        /// </summary>
        public void Next(StateCommand prevState)
        {
            NextStatePair nextState = null;
            if (prevState != null)
            {
                nextState =
                    _stateFlow.Find(nextStatePair => nextStatePair.Target == prevState.GetType());
            }
            if (nextState != null)
            {
                if (prevState.FinishedWithSuccess)
                {
                    _stateMachine.ApplyState(nextState.Success, new System.Object[] {_container});
                }
                else
                {
                    _stateMachine.ApplyState(nextState.Fail, new System.Object[] {_container});
                }
            }
        }

        public GameObject GameObject
        {
            get { return _container.GameObject; }
        }

        public sealed class NextStatePair
        {
            public readonly Type Success;
            public readonly Type Fail;
            public readonly Type Target;

            public NextStatePair(Type target, Type success, Type fail)
            {
                Target = target;
                Success = success;
                Fail = fail;
            }

            /// <summary>
            /// Both outcomes lead to the same next state.
            /// </summary>
            public NextStatePair(Type target, Type success)
            {
                Target = target;
                Success = success;
                Fail = success;
            }
        }
    }

}
