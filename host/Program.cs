using System;

namespace FootbalTycoon.Host
{
    /// <summary>
    /// The start: plays the Unity player's part at launch.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("FootbalTycoon host");
            return 0;
        }
    }
}
