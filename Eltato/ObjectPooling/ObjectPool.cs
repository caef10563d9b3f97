/*
 * Pools instances of prefabs. SpawnPooledObject hands out a returned instance of the same prefab
 * when there is one (moved, reparented and reactivated), otherwise a new instance; ReturnToPool
 * deactivates an instance and keeps it for the next spawn of its prefab. Both work as static calls
 * and as extension methods on components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.ObjectPooling
{
    public static class ObjectPool
    {
        private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> prefabOfInstance = new Dictionary<GameObject, GameObject>();

        public static T SpawnPooledObject<T>(this T prefab, Vector3 position) where T : Component
            => SpawnPooledObject(prefab, position, prefab.transform.rotation, null);

        public static T SpawnPooledObject<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
            => SpawnPooledObject(prefab, position, rotation, null);

        public static T SpawnPooledObject<T>(this T prefab, Transform parent) where T : Component
        {
            var instance = Take(prefab.gameObject);
            if (instance == null)
                return Register(Object.Instantiate(prefab, parent), prefab.gameObject);

            instance.transform.SetParent(parent, false);
            instance.transform.localPosition = prefab.transform.localPosition;
            instance.transform.localRotation = prefab.transform.localRotation;
            instance.SetActive(true);
            return GetSameComponent(prefab, instance);
        }

        public static T SpawnPooledObject<T>(this T prefab, Vector3 position, Quaternion rotation, Transform parent) where T : Component
        {
            var instance = Take(prefab.gameObject);
            if (instance == null)
                return Register(Object.Instantiate(prefab, position, rotation, parent), prefab.gameObject);

            instance.transform.SetParent(parent, true);
            instance.transform.SetPositionAndRotation(position, rotation);
            instance.SetActive(true);
            return GetSameComponent(prefab, instance);
        }

        /// <summary>
        /// An object that no spawn made is only deactivated, as there is no prefab to keep it for.
        /// </summary>
        public static void ReturnToPool(this Component component)
        {
            var instance = component.gameObject;
            if (!instance.activeSelf) return;
            instance.SetActive(false);
            if (!prefabOfInstance.TryGetValue(instance, out var prefab)) return;
            if (!pools.TryGetValue(prefab, out var pool)) pools[prefab] = pool = new Stack<GameObject>();
            pool.Push(instance);
        }

        private static GameObject Take(GameObject prefab)
        {
            if (!pools.TryGetValue(prefab, out var pool)) return null;
            while (pool.Count > 0)
            {
                var instance = pool.Pop();
                // A pooled instance can be destroyed with its scene; it is dropped then.
                if (instance != null && !instance.activeSelf) return instance;
            }
            return null;
        }

        /// <summary>
        /// A new instance is handed out active, like every instance the pool hands out.
        /// </summary>
        private static T Register<T>(T instance, GameObject prefab) where T : Component
        {
            prefabOfInstance[instance.gameObject] = prefab;
            instance.gameObject.SetActive(true);
            return instance;
        }

        private static T GetSameComponent<T>(T prefab, GameObject instance) where T : Component
        {
            var index = System.Array.IndexOf(prefab.GetComponents<Component>(), prefab);
            return (T)instance.GetComponents<Component>()[index];
        }
    }
}
