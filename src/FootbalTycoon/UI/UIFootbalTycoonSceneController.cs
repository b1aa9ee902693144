/*
 * Base for game scene controllers: each one owns a state machine with itself as container and
 * exposes its strategy cast to the expected strategy type.
 */
using FootbalTycoon.UI.Tutorial;
using JetBrains.Annotations;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI
{
    [UsedImplicitly]
    public abstract class UIFootbalTycoonSceneController<TStrategyType> : UISceneController, IStateMachineContainer where TStrategyType : UIControllerStrategy
    {
        public readonly StateMachine StateMachine;

        protected UIFootbalTycoonSceneController()
        {
            StateMachine = new StateMachine(this);
        }

        public TStrategyType Strategy
        {
            // The as-cast yields null when the assigned strategy is not a TStrategyType.
            get { return _strategy as TStrategyType; }
        }

        public virtual void Next(StateCommand previousState)
        {
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }
    }
}
