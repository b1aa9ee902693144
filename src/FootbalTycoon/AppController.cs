using System;

using DG.Tweening;

using UnityEngine;

using SyroLio.Core;
using SyroLio.Data;
using SyroLio.MacawLocalization;
using SyroLio.UI;

using FootbalTycoon.States;
using FootbalTycoon.UI;

namespace FootbalTycoon
{
    /// <summary>
	/// App controller. Created once per app instance
	/// </summary>
    public sealed class AppController : MonoSingleton<AppController>, IObserver, IStateMachineContainer, UIManagerHandler
    {
        #region Constants

        public const string BuildVersion = "1.0.0";

        #endregion

        #region Fields

        private readonly DefaultAppStrategyFactory _factory;

        #endregion

        #region Properties

        /// <summary>
        /// Occurs when application initialization completes
        /// </summary>
        public event Action Ready;
        
        /// <summary>
        /// Is the application ready
        /// </summary>
        public bool IsReady
        {
            get { return StateMachine.State is AppReadyState; }
        }

        /// <summary>
		/// Gets the state machine
		/// </summary>
		/// <value>The state machine</value>
		public StateMachine StateMachine { get; private set; }

        /// <summary>
        /// Game object
        /// </summary>
        public GameObject GameObject
        {
            get { return gameObject; }
        }

        /// <summary>
        /// Data model
        /// </summary>
        /// <value>The user model</value>
        public UpdatedAppModel Model { get; set; }

        #endregion

		#region Class constructors, finalizers

        /// <summary>
        /// Unity creates this component, so the state machine is built here. That way it exists
        /// before Init applies the first state.
        /// </summary>
        public AppController()
        {
            _factory = new DefaultAppStrategyFactory();

            StateMachine = new StateMachine(this);
            StateMachine.Changed += OnStateChanged;
        }

		#endregion

        #region Methods

        /// <summary>
		/// Handles the next state command
		/// </summary>
		/// <param name="previousState">Previous state</param>
		public void Next(StateCommand previousState)
		{
		}
        
		/// <summary>
		/// Changes handler, call from observable objects
		/// </summary>
		/// <param name="observable">Observable.</param>
		public void OnObjectChanged(Observable observable)
		{
			// Any change reported by the observed model saves the whole model.
			Model.Save();
		}

        /// <summary>
		/// Gets the strategy factory
		/// </summary>
		/// <returns>The strategy factory.</returns>
		public UIControllerStrategyFactory GetStrategyFactory()
		{
			return _factory;
		}

        /// <summary>
		/// Called when state of app was changed
		/// </summary>
		/// <param name="stateMachine">State machine</param>
		private void OnStateChanged(StateMachine stateMachine)
        {
            // Ready is raised on every state change that ends in AppReadyState, not just the first
            // one. Subscribers must tolerate repeat calls.
            if (IsReady && null != Ready)
            {
                Ready();
            }

        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Called when controller initializes
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // The initialize state starts the app's state flow. IsReady stays false until the
            // machine reaches AppReadyState.
            StateMachine.ApplyState<AppInitializeState>();
        }

        /// <summary>
        /// Called when controller releases resources
        /// </summary>
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Detaches from the model so that a change after release does not call Save through
            // this controller.
            if (null != Model)
                Model.RemoveObserver(this);
        }

        internal void ApplyModel(UpdatedAppModel model)
        {
            // The controller observes only one model at a time. Detaching first keeps changes to
            // the replaced model from triggering saves.
            if (null != Model)
                Model.RemoveObserver(this);

            Model = model;
            Model.AddObserver(this);
        }

        #endregion
    }
}
