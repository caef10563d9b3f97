// Stand-in for Unity's Addressables API, written for this project: a small working replacement.
// The catalogue is the Assets/ folder next to the build: one JSON file per addressable asset (its
// address is its path there, without ".json") and the labels in Assets/labels.json
// ({ "label": ["address", ...] }). Loads are counted per address and handed back on Release.
// A host may hand the catalogue an object made in code to stand at an address, as the engine's
// asset database would for a prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;

namespace UnityEngine.AddressableAssets
{
    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key) : base($"No asset stands at the key '{key}'.") { }
    }

    public static class Addressables
    {
        public enum MergeMode { None = 0, UseFirst = 0, Union = 1, Intersection = 2 }

        private class Loaded
        {
            public Object Asset;
            public int References;
        }

        private static readonly Dictionary<string, Loaded> loaded = new Dictionary<string, Loaded>();
        private static readonly Dictionary<string, Object> handed = new Dictionary<string, Object>();
        private static readonly Dictionary<string, HashSet<string>> handedLabels = new Dictionary<string, HashSet<string>>();
        private static readonly Dictionary<GameObject, string> instances = new Dictionary<GameObject, string>();
        private static Dictionary<string, List<string>> labels;

        /// <summary>The folder the catalogue is read from.</summary>
        private static readonly string CatalogueRoot = Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>Host side: makes an object stand at an address, under the given labels.</summary>
        public static void RegisterAsset(string address, Object asset, params string[] assetLabels)
        {
            handed[address] = asset;
            handedLabels[address] = new HashSet<string>(assetLabels);
        }

        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(IEnumerable keys, MergeMode mode, Type type = null)
        {
            IEnumerable<string> merged = null;
            foreach (object key in keys)
            {
                var addresses = AddressesOf(key.ToString());
                if (merged == null) merged = addresses;
                else if (mode == MergeMode.Union) merged = merged.Union(addresses);
                else if (mode == MergeMode.Intersection) merged = merged.Intersect(addresses);
            }
            IList<IResourceLocation> locations = (merged ?? Enumerable.Empty<string>()).Distinct()
                .Select(address => (IResourceLocation)new ResourceLocation(address, type ?? typeof(Object))).ToList();
            return new AsyncOperationHandle<IList<IResourceLocation>>(new Operation { Result = locations });
        }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            string address = key is IResourceLocation location ? location.PrimaryKey : key?.ToString();
            var operation = new Operation();
            try
            {
                Object asset = Acquire(address, typeof(TObject));
                // A component type asked of a prefab gives that component of it.
                if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(typeof(TObject)))
                {
                    asset = prefab.GetComponent(typeof(TObject)) ?? asset;
                }
                if (!(asset is TObject))
                {
                    Release(address);
                    throw new InvalidCastException($"The asset at '{address}' is a {asset.GetType().Name}, not a {typeof(TObject).Name}.");
                }
                operation.Result = asset;
                operation.OnRelease = () => Release(address);
            }
            catch (Exception e)
            {
                operation.Error = e;
                Debug.LogError(e.Message);
            }
            return new AsyncOperationHandle<TObject>(operation);
        }

        /// <summary>
        /// This stub ignores instantiateInWorldSpace and puts the instance at the origin with no
        /// rotation, while Unity's overload keeps the prefab's own position and rotation under the
        /// parent and honours that flag.
        /// </summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false)
            => InstantiateAsync(key, Vector3.zero, Quaternion.identity, parent);

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var load = LoadAssetAsync<GameObject>(key);
            var operation = new Operation { Error = load.OperationException };
            if (load.Status == AsyncOperationStatus.Succeeded)
            {
                GameObject instance = Object.Instantiate(load.Result, position, rotation, parent);
                instances[instance] = key is IResourceLocation location ? location.PrimaryKey : key.ToString();
                operation.Result = instance;
                operation.OnRelease = () => ReleaseInstance(instance);
            }
            return new AsyncOperationHandle<GameObject>(operation);
        }

        public static void Release(AsyncOperationHandle handle) => Release(handle.operation);

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => Release(handle.operation);

        /// <summary>Destroys an instance made by InstantiateAsync and hands back its load; false for any other object.</summary>
        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance is null || !instances.TryGetValue(instance, out string address)) return false;
            instances.Remove(instance);
            Object.Destroy(instance);
            Release(address);
            return true;
        }

        private static void Release(Operation operation)
        {
            if (operation == null || operation.Released)
            {
                Debug.LogError("Addressables: a released or invalid operation handle cannot be released again.");
                return;
            }
            operation.Released = true;
            operation.OnRelease?.Invoke();
        }

        private static void Release(string address)
        {
            if (!loaded.TryGetValue(address, out Loaded entry)) return;
            if (--entry.References <= 0) loaded.Remove(address);
        }

        private static Object Acquire(string address, Type type)
        {
            if (string.IsNullOrEmpty(address)) throw new InvalidKeyException(address);
            if (loaded.TryGetValue(address, out Loaded entry) && entry.Asset)
            {
                entry.References++;
                return entry.Asset;
            }
            Object asset;
            if (handed.TryGetValue(address, out Object given) && given) asset = given;
            else
            {
                string path = PathOf(address);
                if (!File.Exists(path)) throw new InvalidKeyException(address);
                // An asset field that names another address holds that asset, loaded once.
                asset = AssetReader.Read(File.ReadAllText(path), type, Path.GetFileName(address), Acquire);
            }
            loaded[address] = new Loaded { Asset = asset, References = 1 };
            return asset;
        }

        private static IEnumerable<string> AddressesOf(string key)
        {
            var found = new List<string>();
            if (Labels.TryGetValue(key, out List<string> labelled)) found.AddRange(labelled);
            found.AddRange(handedLabels.Where(pair => pair.Value.Contains(key) && handed[pair.Key]).Select(pair => pair.Key));
            if (found.Count == 0 && ((handed.TryGetValue(key, out Object given) && given) || File.Exists(PathOf(key)))) found.Add(key);
            return found;
        }

        private static Dictionary<string, List<string>> Labels
        {
            get
            {
                if (labels != null) return labels;
                string path = Path.Combine(CatalogueRoot, "labels.json");
                labels = File.Exists(path)
                    ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(File.ReadAllText(path))
                    : new Dictionary<string, List<string>>();
                return labels;
            }
        }

        private static string PathOf(string address) => Path.Combine(CatalogueRoot, address + ".json");
    }
}
