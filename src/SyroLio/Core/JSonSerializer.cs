using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SyroLio.Core
{
    /// <summary>
    /// JSON of public instance fields only; [NonSerialized] fields and all properties are left out.
    /// Stacks load back with the same element on top.
    /// </summary>
    public static class JSonSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new StackConverter() }
        };

        public static string Serialize(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        private sealed class PublicFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                foreach (var field in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), true))
                        members.Add(field);
                }
                return members;
            }
        }

        /// <summary>
        /// A stack is written top first, so it is rebuilt by pushing from the last element.
        /// </summary>
        private sealed class StackConverter : JsonConverter
        {
            public override bool CanWrite
            {
                get { return false; }
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Stack<>);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;

                var items = (IList) serializer.Deserialize(reader, typeof(List<>).MakeGenericType(objectType.GetGenericArguments()));
                var stack = Activator.CreateInstance(objectType);
                var push = objectType.GetMethod("Push");
                for (var i = items.Count - 1; i >= 0; i--)
                {
                    push.Invoke(stack, new[] { items[i] });
                }
                return stack;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
