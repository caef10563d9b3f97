// Stand-in for Unity's UnityEngine API, written for this project: game objects holding components,
// with active state that the engine loop turns into OnEnable/OnDisable calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal int sceneHandle;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }
        public GameObject(string name)
        {
            this.name = name;
            sceneHandle = SceneManager.GetActiveScene().handle;
            components.Add(new Transform { gameObject = this });
            EngineLoop.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Scene scene => SceneManager.GetSceneByHandle(transform.root.gameObject.sceneHandle);
        public bool isStatic { get; set; }

        /// <summary>
        /// Any string just compares here; Unity reports an error for a tag that is not defined in
        /// the project.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var before = EngineLoop.ActiveStates(this);
            activeSelfValue = value;
            EngineLoop.ApplyActiveChange(this, before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first two required types are added; Unity's RequireComponent can also
                // name a third.
                foreach (Type type in new[] { required.m_Type0, required.m_Type1 })
                {
                    if (type != null && GetComponent(type) == null) AddComponent(type);
                }
            }
            if (componentType == typeof(RectTransform)) return transform as RectTransform ?? ReplaceTransform();
            var component = (Component)CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            EngineLoop.ComponentAdded(component);
            return component;
        }

        /// <summary>A UI object's transform is a RectTransform: it takes the plain transform's place.</summary>
        private RectTransform ReplaceTransform()
        {
            var rectTransform = new RectTransform { gameObject = this };
            transform.ReplaceWith(rectTransform);
            components[0] = rectTransform;
            return rectTransform;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform) CollectInChildren(child.gameObject, includeInactive, found);
        }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// Matches the name only; Unity also reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
            => EngineLoop.AllGameObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined just finds nothing here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
            => EngineLoop.AllGameObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag)
            => EngineLoop.AllGameObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }
}
