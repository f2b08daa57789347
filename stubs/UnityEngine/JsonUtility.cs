// Stands in for Unity's JsonUtility over Newtonsoft.Json: public and [SerializeField] fields, no properties (stand-in; see README).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            // A value of the wrong kind leaves its field at the default, as Unity does (malformed JSON is refused first).
            Error = (sender, e) => e.ErrorContext.Handled = e.ErrorContext.Member != null
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            JToken.Parse(json);
            // A top-level JSON array or primitive is deserialized here when the target type allows
            // it; Unity's FromJson accepts only a JSON object and throws otherwise.
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        /// <summary>Unity's serializer rules: instance fields that are public or [SerializeField], not readonly or [NonSerialized].</summary>
        private sealed class FieldResolver : DefaultContractResolver
        {
            /// <summary>
            /// Nested class fields are written whether or not their type is marked [Serializable],
            /// and dictionary fields are serialized too; Unity's serializer skips both.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    int at = 0;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains('<')
                            || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                        {
                            continue;
                        }
                        members.Insert(at++, f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    c.OverrideCreator = null;
                }
                return c;
            }
        }
    }
}
