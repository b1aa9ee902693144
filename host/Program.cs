using System;
using System.Threading;
using UnityEngine;

namespace FootbalTycoon.Host
{
    /// <summary>
    /// The start: plays the Unity player's part at launch and runs its frames in real time
    /// until standard input says "quit" or closes.
    /// </summary>
    public static class Program
    {
        private static volatile bool _quit;

        public static int Main(string[] args)
        {
            var input = new Thread(ReadInput) { IsBackground = true };
            input.Start();
            EngineLoop.RunRealtime(() => !_quit);
            return 0;
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
            }
            _quit = true;
        }
    }
}
