using System;
using FootbalTycoon.UI.Loading;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.Host
{
    /// <summary>
    /// The start: plays the Unity player's part at launch. It loads the first scene, the loading
    /// screen, and runs its frames in real time, showing the screen on the console and taking the
    /// player's commands from standard input until "quit" or its end.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            UIManager.Load(typeof(LoadingScreenSceneController));
            ConsoleScreen.Start(Console.In, Console.Out);
            EngineLoop.RunRealtime(ConsoleScreen.Update);
            return 0;
        }
    }
}
