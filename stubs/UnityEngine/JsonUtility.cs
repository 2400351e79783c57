// Part of the engine stand-in: JsonUtility (the engine's JSON rules, done by Newtonsoft.Json) and ISerializationCallbackReceiver.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new EngineContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        /// <summary>
        /// Any type is accepted here, including MonoBehaviour types, while Unity throws an
        /// ArgumentException when asked to create a new MonoBehaviour or ScriptableObject from
        /// JSON.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        /// <summary>
        /// Objects are their fields: public ones and [SerializeField] ones, of types the engine keeps
        /// (no properties, no dictionaries, no references to engine objects), base class first.
        /// </summary>
        sealed class EngineContractResolver : DefaultContractResolver
        {
            public EngineContractResolver()
            {
                IgnoreSerializableInterface = true;
                IgnoreSerializableAttribute = true;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                {
                    // No parameterless constructor: start from a blank object, as the engine does.
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
                var props = new List<JsonProperty>();
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!Serialization.IsSerialized(f) || RefersToObject(f.FieldType)) continue;
                        JsonProperty p = CreateProperty(f, memberSerialization);
                        p.Readable = true;
                        p.Writable = true;
                        p.Ignored = false;
                        props.Add(p);
                    }
                }
                return props;
            }

            static bool RefersToObject(Type t)
            {
                Type et = Serialization.ElementType(t) ?? t;
                return typeof(Object).IsAssignableFrom(et);
            }
        }
    }
}
