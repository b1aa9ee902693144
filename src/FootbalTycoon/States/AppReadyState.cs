using FootbalTycoon.Commands;
using SyroLio.Core;

namespace FootbalTycoon.States
{
    /// <summary>
    /// The app is initialized; the state stays applied while the app runs and keeps the progress
    /// saved.
    /// </summary>
    public sealed class AppReadyState : StateCommand
    {
        #region Fields

        private SaveModelCommand _saveModel;

        #endregion

        #region Methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            _saveModel = ExecuteOn<SaveModelCommand>(gameObject);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if (null != _saveModel)
                _saveModel.Terminate(true);
        }

        #endregion
    }
}
