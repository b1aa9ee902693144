// Stand-in for UnityEngine's platform services: Debug, Application, Screen, Input, KeyCode, Handheld and the serialization attributes.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Writes the log to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);

        private static void Write(string level, object message) => Console.Error.WriteLine(level + (message ?? "Null"));
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>The save folder: env FOOTBALTYCOON_SAVE_DIR, else $HOME/.footbaltycoon/save; read on each access, created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".footbaltycoon", "save");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>Ends <see cref="EngineLoop.RunRealtime"/> after the current frame.</summary>
        public static void Quit() => EngineLoop.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>Pointer and keys as read during a frame; the console feeds them through <see cref="PressKey"/> and the pointer setters.</summary>
    public static class Input
    {
        private static KeyCode _keyDown;
        private static int _keyFrame = -1;
        private static bool _mouseHeld;
        private static int _mouseChangeFrame = -1;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => _keyDown == key && _keyFrame == Time.frameCount;

        public static bool GetMouseButton(int button) => button == 0 && _mouseHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseHeld && _mouseChangeFrame == Time.frameCount;

        public static bool GetMouseButtonUp(int button) => button == 0 && !_mouseHeld && _mouseChangeFrame == Time.frameCount;

        /// <summary>Makes <see cref="GetKeyDown"/> true for the key during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            _keyDown = key;
            _keyFrame = Time.frameCount + 1;
        }

        /// <summary>Presses or releases the primary pointer at <paramref name="position"/> from the next frame on.</summary>
        public static void SetMouseButton(bool held, Vector3 position)
        {
            mousePosition = position;
            if (_mouseHeld == held) return;
            _mouseHeld = held;
            _mouseChangeFrame = Time.frameCount + 1;
        }

        internal static void Reset()
        {
            _keyDown = KeyCode.None;
            _keyFrame = _mouseChangeFrame = -1;
            _mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>The device's busy spinner, as state.</summary>
    public static class Handheld
    {
        public static bool ActivityIndicatorShown { get; private set; }

        public static void StartActivityIndicator() => ActivityIndicatorShown = true;

        public static void StopActivityIndicator() => ActivityIndicatorShown = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
