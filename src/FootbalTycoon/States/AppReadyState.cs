using SyroLio.Core;

namespace FootbalTycoon.States
{
    /// <summary>
    /// The app is initialized; the state stays applied while the app runs.
    /// </summary>
    public sealed class AppReadyState : StateCommand
    {
    }
}
