using System.IO;
using UnityEngine;

namespace SyroLio.Data
{
    /// <summary>
    /// Maps a storage and a file name to a path on this device.
    /// </summary>
    public interface IPathResolver<TStorage>
    {
        string GetPath(TStorage storage, string name);
    }

    public sealed class UnityPathResolver : IPathResolver<StorageType>
    {
        public string GetPath(StorageType storage, string name)
        {
            return Path.Combine(Application.persistentDataPath, name);
        }
    }
}
