using System;
using CloudSave;
using FootbalTycoon.Configs;
using FootbalTycoon.UI.Loading;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.Host
{
    /// <summary>
    /// The start: plays the Unity player's part at launch. It loads the first scene, the loading
    /// screen, and runs its frames in real time, showing the screen on the console and taking the
    /// player's commands from standard input until "quit" or its end. With the argument "server"
    /// it runs the stand-in cloud-save server instead, on the port of the server setting.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "server")
            {
                using (var server = new CloudSaveServer(new Uri(GeneralConfig.ServerAddress).Port))
                {
                    server.Start();
                    Console.WriteLine("Cloud-save server on " + server.Address + "; press Enter to stop");
                    if (Console.ReadLine() == null)
                    {
                        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                    }
                }
                return 0;
            }

            UIManager.Load(typeof(LoadingScreenSceneController));
            ConsoleScreen.Start(Console.In, Console.Out);
            EngineLoop.RunRealtime(ConsoleScreen.Update);
            return 0;
        }
    }
}
