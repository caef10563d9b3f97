// Stand-in for Unity's UnityEngine API, written for this project: the base of engine objects, with
// Unity's rule that a destroyed object compares equal to null, and Instantiate cloning serialized data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId = 1;
        private readonly int instanceId = nextInstanceId++;
        private string objectName;

        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => instanceId;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);
        /// <summary>
        /// allowDestroyingAssets is ignored here, so this acts as the one-argument form; Unity
        /// refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => EngineLoop.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.sceneHandle = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        /// <summary>
        /// Only game objects and their components are searched, and a game object is returned only
        /// when T is GameObject itself, so FindObjectsOfType&lt;Object&gt;() gives no game objects
        /// here, unlike Unity.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
            => EngineLoop.AllGameObjects()
                .Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => typeof(T) == typeof(GameObject) ? new Object[] { go } : go.components.Cast<Object>())
                .OfType<T>().Where(o => o).ToArray();
        public static Object FindObjectOfType(Type type)
            => EngineLoop.AllGameObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components)
                .FirstOrDefault(c => type.IsInstanceOfType(c));

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null, false);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => (T)Clone(original, parent, null, null, instantiateInWorldSpace);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Clone(original, null, position, rotation, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, position, rotation, true);
        public static Object Instantiate(Object original) => Clone(original, null, null, null, false);

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component component)
            {
                GameObject copy = CloneGameObject(component.gameObject, parent, position, rotation, worldSpace);
                int index = component.gameObject.components.IndexOf(component);
                return copy.components[index];
            }
            if (original is GameObject gameObject)
            {
                return CloneGameObject(gameObject, parent, position, rotation, worldSpace);
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Object clone = (Object)CreateInstance(original.GetType());
            map[original] = clone;
            CopySerializedFields(original, clone, map);
            clone.name = original.name + "(Clone)";
            if (clone is ScriptableObject scriptable) ScriptableObject.Wake(scriptable);
            return clone;
        }

        private static GameObject CloneGameObject(GameObject original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CreateHierarchy(original, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopySerializedFields(from, pair.Value, map);
            }
            root.name = original.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null) t.SetParent(parent, worldSpace);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            EngineLoop.Activate(root);
            return root;
        }

        private static GameObject CreateHierarchy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name)
            {
                tag = original.tag,
                layer = original.layer,
            };
            copy.activeSelfValue = original.activeSelf;
            if (original.transform is RectTransform rect) copy.AddComponent<RectTransform>().CopyRect(rect);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                var added = (Component)CreateInstance(c.GetType());
                added.gameObject = copy;
                if (c is Behaviour b) ((Behaviour)added).enabledValue = b.enabled;
                copy.components.Add(added);
                map[c] = added;
            }
            foreach (Transform child in original.transform)
            {
                GameObject childCopy = CreateHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// As Unity's serializer builds an object: through its parameterless constructor, or, where it
        /// has none (a [Serializable] class with constructors that take arguments), uninitialised.
        /// </summary>
        internal static object CreateInstance(Type type)
            => type.IsValueType || type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, null, null)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true) || IsEngineComponentState(t)) yield return f;
                }
            }
        }

        private static void CopySerializedFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null field stays null in the clone; Unity gives a null field of a [Serializable]
            // class type, without [SerializeReference], a new instance when it copies it.
            if (value == null) return null;
            if (value is Object unityObject) return map.TryGetValue(unityObject, out object mapped) ? mapped : value;
            Type type = value.GetType();
            // Delegates are shared with the clone here; Unity does not serialize delegate fields,
            // so it does not carry them over.
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable))
            {
                // References to one [Serializable] instance map to a single copy here, so clone
                // fields stay shared; Unity copies such fields by value, one instance per field,
                // unless marked [SerializeReference].
                if (map.TryGetValue(value, out object done)) return done;
                object copy = type.IsValueType ? value : CreateInstance(type);
                if (!type.IsValueType) map[value] = copy;
                CopySerializedFields(value, copy, map);
                return copy;
            }
            // Any other value, such as a class without [Serializable] or a dictionary, is shared
            // by reference with the clone here, while Unity does not serialize such fields.
            return value;
        }

        /// <summary>An engine component (a renderer, a rigidbody...) serializes all its own state.</summary>
        private static bool IsEngineComponentState(Type declaringType)
            => declaringType.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(declaringType) && declaringType != typeof(Component);
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
}
