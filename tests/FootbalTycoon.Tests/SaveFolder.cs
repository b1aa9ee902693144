using System;
using System.IO;
using UnityEngine;

namespace FootbalTycoon.Tests
{
    /// <summary>
    /// A test's own save folder: the save setting points at it until it is disposed, when the
    /// engine loop is reset and the folder deleted.
    /// </summary>
    internal sealed class SaveFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ft-" + Guid.NewGuid().ToString("N"));

        public SaveFolder()
        {
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", Path);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Environment.SetEnvironmentVariable("FOOTBALTYCOON_SAVE_DIR", null);
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
        }
    }
}
