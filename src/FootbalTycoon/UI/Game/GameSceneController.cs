using FootbalTycoon.Commands;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.UniversalTopPanel;
using FootbalTycoon.UI.Tutorial.Game;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game
{
    /// <summary>
    /// The game scene: hands the app model to the game, shows the main screen and the top panel
    /// with the user's profile and runs the game clock.
    /// </summary>
    public sealed class GameSceneController : UIFootbalTycoonSceneController<TutorialGameStrategy>
    {
        #region Fields

        [SerializeField]
        private Canvas _canvas;

        [SerializeField]
        private MainScreenController _mainScreen;

        [SerializeField]
        private UniversalTopPanelController _topPanel;

        #endregion

        #region Properties

        public UpdatedAppModel Model
        {
            get { return MonoSingleton<AppController>.Instance.Model; }
        }

        #endregion

        #region Events handlers

        protected override void OnStart()
        {
            MonoSingleton<MainSingletonController>.Instance.Model = Model;
            _mainScreen.Model = Model.User;
            _topPanel.Model = Model.User;

            base.OnStart();

            StateMachine.ApplyState<UpdateGameTimeCommand>();
        }

        #endregion
    }
}
