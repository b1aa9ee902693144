using System;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// Debug settings saved inside the app model.
    /// </summary>
    [Serializable]
    public sealed class DebugData
    {
    }
}
