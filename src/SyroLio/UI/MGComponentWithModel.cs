using System;
using SyroLio.Core;

namespace SyroLio.UI
{
    /// <summary>
    /// Component that shows a model and observes it while it is set.
    /// </summary>
    /// <typeparam name="T">Type of the model</typeparam>
    public abstract class MGComponentWithModel<T> : MGComponent, IObserver where T : class, IObservable
    {
        #region Fields
        private T _model;
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting it applies the model, null included, then reports it changed when it is not
        /// null. A class marked with ActivationWithModel is active only while it has a model.
        /// </summary>
        public T Model
        {
            get { return _model; }
            set
            {
                if (_model != null)
                    _model.RemoveObserver(this);

                _model = value;

                if (_model != null)
                    _model.AddObserver(this);

                if (IsActivatedWithModel)
                    gameObject.SetActive(_model != null);

                OnApplyModel(_model);

                if (_model != null)
                    OnModelChanged(_model);
            }
        }

        private bool IsActivatedWithModel
        {
            get { return Attribute.IsDefined(GetType(), typeof(ActivationWithModelAttribute)); }
        }
        #endregion

        #region Public Methods
        public void OnObjectChanged(Observable observable)
        {
            OnModelChanged(Model);
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Calls when a model is set, also when it is null
        /// </summary>
        /// <param name="model">Applied model</param>
        protected virtual void OnApplyModel(T model)
        {
        }

        /// <summary>
        /// Calls after a model is set and each time it changes
        /// </summary>
        /// <param name="model">Changed model</param>
        protected abstract void OnModelChanged(T model);
        #endregion

        #region MGComponent Class Members
        /// <summary>
        /// A class marked with ActivationWithModel is hidden until it gets a model.
        /// </summary>
        private void Awake()
        {
            if (_model == null && IsActivatedWithModel)
                gameObject.SetActive(false);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if (_model != null)
                _model.RemoveObserver(this);
        }
        #endregion
    }
}
