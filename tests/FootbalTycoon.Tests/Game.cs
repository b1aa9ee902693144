using System;
using System.Linq;
using System.Reflection;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.UniversalTopPanel;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace FootbalTycoon.Tests
{
    /// <summary>
    /// Starts the game as the host does and reaches into its screens.
    /// </summary>
    internal static class Game
    {
        /// <summary>
        /// The loading screen and a second of frames, which end in the game scene.
        /// </summary>
        public static UpdatedAppModel Start()
        {
            EngineLoop.Reset();
            UIManager.Load(typeof(LoadingScreenSceneController));
            EngineLoop.Run(1f);

            Assert.IsType<GameSceneController>(UIManager.CurrentSceneController);
            return MonoSingleton<AppController>.Instance.Model;
        }

        /// <summary>
        /// Runs the frames until a main screen is up and no window is open.
        /// </summary>
        public static MainScreenController RunUntilMainScreen()
        {
            MainScreenController mainScreen = null;
            for (var i = 0; i < 100 && mainScreen == null; i++)
            {
                EngineLoop.Run(0.1f);
                mainScreen = Object.FindObjectOfType<MainScreenController>();
            }
            Assert.NotNull(mainScreen);
            EngineLoop.Run(0.5f);
            return mainScreen;
        }

        public static UniversalTopPanelController TopPanel()
        {
            return Object.FindObjectOfType<UniversalTopPanelController>();
        }

        /// <summary>
        /// Taps the button and returns the window of type T it opened.
        /// </summary>
        public static T Tap<T>(GameObject button) where T : PopUpWindowController
        {
            Assert.True(TouchScreen.Tap(button));
            EngineLoop.Run(1f);
            return PopUpController.Instance.ActiveWindows.Select(c => c.PopUp).OfType<T>().Last();
        }

        public static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T) field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}
