using FootbalTycoon.States;
using FootbalTycoon.UI.Game;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Loading
{
    /// <summary>
    /// Shows the loading screen while the app initializes.
    /// </summary>
    public sealed class LoadingScreenSceneController : UISceneController
    {
        #region Fields

        [SerializeField]
        private Slider _progress;

        private AppController _app;

        #endregion

        #region Events handlers

        protected override void OnStart()
        {
            base.OnStart();

            _app = MonoSingleton<AppController>.Instance;
            _app.Ready += OnAppReady;

            // After a game reset the app is still ready but holds a model without a user, so the
            // model is built again.
            if (_app.IsReady)
                _app.StateMachine.ApplyState<AppInitializeState>();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if (null != _app)
                _app.Ready -= OnAppReady;
        }

        private void OnAppReady()
        {
            _progress.value = _progress.maxValue;
            UIManager.Load(typeof(GameSceneController));
        }

        #endregion
    }
}
