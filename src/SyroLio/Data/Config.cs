using System.IO;
using SyroLio.Core;
using SyroLio.Data.Serialization;

namespace SyroLio.Data
{
    /// <summary>
    /// An observable that stores itself as one file: the policy turns it into text, the resolver
    /// gives the file's path.
    /// </summary>
    public class Config<T, TPolicy, TPathResolver, TStorage> : Observable
        where T : Config<T, TPolicy, TPathResolver, TStorage>, new()
        where TPolicy : ISerializationPolicy, new()
        where TPathResolver : IPathResolver<TStorage>, new()
    {
        public static bool IsExists(TStorage storage, string name)
        {
            return File.Exists(new TPathResolver().GetPath(storage, name));
        }

        /// <summary>
        /// A missing file gives a new T.
        /// </summary>
        public static T Load(TStorage storage, string name)
        {
            var path = new TPathResolver().GetPath(storage, name);
            if (!File.Exists(path))
                return new T();

            return new TPolicy().Deserialize<T>(File.ReadAllText(path));
        }

        public static void Delete(TStorage storage, string name)
        {
            var path = new TPathResolver().GetPath(storage, name);
            if (File.Exists(path))
                File.Delete(path);
        }

        public void Save(TStorage storage, string name)
        {
            var path = new TPathResolver().GetPath(storage, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, new TPolicy().Serialize(this));
        }
    }

    /// <summary>
    /// A config kept in the device's storage under a file name taken from T.
    /// </summary>
    public abstract class UnityConfig<T, TPolicy> : Config<T, TPolicy, UnityPathResolver, StorageType>
        where T : UnityConfig<T, TPolicy>, new()
        where TPolicy : ISerializationPolicy, new()
    {
        public static string GetName()
        {
            return typeof(T).FullName + ".json";
        }

        public void Save(StorageType storage)
        {
            Save(storage, GetName());
        }
    }
}
