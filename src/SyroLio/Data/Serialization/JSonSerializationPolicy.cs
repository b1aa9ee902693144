/*
 * JSonSerializationPolicy meets ISerializationPolicy by handing both directions to JSonSerializer,
 * always passing true as the second argument of Serialize; callers that hold only the interface
 * never depend on it.
 */
using SyroLio.Core;

namespace SyroLio.Data.Serialization
{
    /// <summary>
    /// Turns a config into text and back.
    /// </summary>
    public interface ISerializationPolicy
    {
        string Serialize(object obj);

        T Deserialize<T>(string text);
    }

    public sealed class JSonSerializationPolicy : ISerializationPolicy
    {
        public string Serialize(object obj)
        {
            return JSonSerializer.Serialize(obj, true);
        }

        public T Deserialize<T>(string text)
        {
            return JSonSerializer.Deserialize<T>(text);
        }
    }
}
