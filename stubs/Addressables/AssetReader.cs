// Stand-in for Unity's Addressables API, written for this project: reads an asset's JSON into the
// type asked for with Unity's field rules (public and [SerializeField] fields, nested
// [Serializable] classes and ScriptableObjects inline). "$type" names a concrete type where the
// field's type is abstract or a [SerializeReference]; a string in an object field is the address
// of another asset.
using System;
using System.Collections;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine.AddressableAssets
{
    internal static class AssetReader
    {
        public static Object Read(string json, Type type, string name, Func<string, Type, Object> loadReferenced)
        {
            var token = JToken.Parse(json);
            var asset = (Object)ReadValue(token, type, loadReferenced);
            asset.name = name;
            return asset;
        }

        private static object ReadValue(JToken token, Type type, Func<string, Type, Object> loadReferenced)
        {
            if (token == null || token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (token.Type == JTokenType.String) return loadReferenced((string)token, type);
                return ReadObject((JObject)token, type, loadReferenced);
            }
            if (type.IsEnum) return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (long)token);
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)) return token.ToObject(type);
            if (type.IsArray)
            {
                var items = (JArray)token;
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(ReadValue(items[i], type.GetElementType(), loadReferenced), i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in (JArray)token) list.Add(ReadValue(item, type.GetGenericArguments()[0], loadReferenced));
                return list;
            }
            return ReadObject((JObject)token, type, loadReferenced);
        }

        /// <summary>As in Unity, nested serialized classes go no deeper than this.</summary>
        private const int MaxDepth = 10;

        /// <summary>
        /// What Unity gives a serialized field that the data leaves out and that starts null: an
        /// empty string, list or array, or a [Serializable] class with its own defaults; a
        /// reference to another object stays null.
        /// </summary>
        private static object DefaultValue(Type type, Func<string, Type, Object> loadReferenced, int depth)
        {
            if (type == typeof(string)) return string.Empty;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) return Activator.CreateInstance(type);
            if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.IsValueType) return null;
            if (!type.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(type)) return null;
            return ReadObject(new JObject(), type, loadReferenced, depth + 1);
        }

        private static object ReadObject(JObject json, Type type, Func<string, Type, Object> loadReferenced, int depth = 0)
        {
            if (json.TryGetValue("$type", out JToken typeName)) type = FindType((string)typeName);
            if (type.IsAbstract) throw new InvalidOperationException($"The asset data names no concrete type for {type.Name}.");
            object target = Object.CreateInstance(type);
            foreach (var field in Object.SerializedFields(type))
            {
                if (json.TryGetValue(field.Name, out JToken value)) field.SetValue(target, ReadValue(value, field.FieldType, loadReferenced));
                else if (field.GetValue(target) == null && depth < MaxDepth) field.SetValue(target, DefaultValue(field.FieldType, loadReferenced, depth));
            }
            if (target is ScriptableObject scriptable)
            {
                scriptable.name = string.Empty;
                EngineLoop.Invoke(scriptable, "Awake");
                EngineLoop.Invoke(scriptable, "OnEnable");
            }
            return target;
        }

        private static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(fullName)).FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException($"No type is named {fullName}.");
        }
    }
}
