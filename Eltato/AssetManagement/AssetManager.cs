/*
 * Static wrapper around Unity Addressables that loads assets by label or address and instantiates
 * and releases them. Loading is either synchronous, by blocking on WaitForCompletion, or
 * asynchronous with UniTask. Label loads first resolve resource locations, then load each location
 * by its primary key through LoadAssetSync or LoadAssetAsync, and return a map from asset to that
 * key. Load handles and loaded objects are tracked per address in two shared dictionaries, which
 * the release methods clear together after releasing the handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using Object = UnityEngine.Object;

namespace Eltato.AssetManagement
{
    /// <summary>
    /// Load and instantiate assets by Addressable keys
    /// </summary>
    public static partial class AssetManager
    {
        /// <summary>
        /// Keyed by address, and holds the handle that is released when that address is freed.
        /// </summary>
        private static readonly Dictionary<string, AsyncOperationHandle> LoadOperations = new();

        /// <summary>
        /// Keyed by address; InstantiateAssetAsync checks it to decide whether a load is needed
        /// first.
        /// </summary>
        private static readonly Dictionary<string, Object> LoadedAssets = new();

        public static Dictionary<T, string> LoadAssetsFromKeySync<T>(string label) where T : Object
        {
            return LoadAssetsFromKeySync<T>(new[] { label });
        }
        
        public static Dictionary<T, string> LoadAssetsFromKeySync<T>(IEnumerable<string> labels) where T : Object
        {
            // Union mode returns locations matching any of the labels, not only locations carrying
            // all of them.
            var locationsOp = Addressables.LoadResourceLocationsAsync(labels, Addressables.MergeMode.Union);
            var locations = locationsOp.WaitForCompletion();
            var loadedAssets = new Dictionary<T, string>();
            
            foreach (var location in locations)
            {
                var result = LoadAssetSync<T>(location.PrimaryKey);
                // If two locations yield the same object, the later primary key overwrites the
                // earlier one.
                loadedAssets[result] = location.PrimaryKey;
            }
            
            // Only the location lookup handle is released here; the assets loaded above are not.
            Addressables.Release(locationsOp);
            return loadedAssets;
        }

        public static void ReleaseAssetsFromKey(string label)
        {
            ReleaseAssetsFromKey(new[] { label });
        }
        
        public static void ReleaseAssetsFromKey(IEnumerable<string> labels)
        {
            var locationsOp = Addressables.LoadResourceLocationsAsync(labels, Addressables.MergeMode.Union);
            var locations = locationsOp.WaitForCompletion();
            
            foreach (var location in locations)
            {
                // Locations never recorded in LoadOperations are skipped, so releasing a label
                // that was not loaded does nothing.
                if (LoadOperations.ContainsKey(location.PrimaryKey))
                {
                    Addressables.Release(LoadOperations[location.PrimaryKey]);
                    LoadedAssets.Remove(location.PrimaryKey);
                    LoadOperations.Remove(location.PrimaryKey);
                }
            }
            
            Addressables.Release(locationsOp);
        }
        
        public static async UniTask<Dictionary<T, string>> LoadAssetsFromKeyAsync<T>(string label) where T : Object
        {
            return await LoadAssetsFromKeyAsync<T>(new[] { label });
        }
        
        public static async UniTask<Dictionary<T, string>> LoadAssetsFromKeyAsync<T>(IEnumerable<string> labels) where T : Object
        {
            var locationsOp = Addressables.LoadResourceLocationsAsync(labels, Addressables.MergeMode.Union);
            await locationsOp.ToUniTask();
            // WhenAll keeps input order, so result index i matches location i in the loop below.
            var loadedAssets = await UniTask.WhenAll(locationsOp.Result.Select(location => LoadAssetAsync<T>(location.PrimaryKey)));
            var result = new Dictionary<T, string>();

            for (var i = 0; i < locationsOp.Result.Count; i++)
            {
                var loadedAsset = loadedAssets[i];
                var loadedLabel = locationsOp.Result[i].PrimaryKey;
                result[loadedAsset] = loadedLabel;
            }
            Addressables.Release(locationsOp);
            return result;
        }

        public static T InstantiateAssetSync<T>(string address) where T : Object
        {
            // Blocks until the instance exists. GetComponent returns null if the instantiated
            // GameObject has no component of type T.
            var result = Addressables.InstantiateAsync(address).WaitForCompletion();
            return result.GetComponent<T>();
        }
        
        public static Action<T> LoadAsset<T>(string address) where T : Object
        {
            // Starts the load without awaiting it, and the method returns before the load
            // finishes. The continuation and the returned delegate both refer to the local
            // Callback.
            var action = LoadAssetAsync<T>(address);
            var awaiter = action.GetAwaiter();
            awaiter.OnCompleted(() => Callback(awaiter.GetResult()));
            return Callback;

            static void Callback(T asset)
            {
            }
        }
        
        public static Action<T> InstantiateAsset<T>(string address) where T : Object
        {
            var action = InstantiateAssetAsync<T>(address);
            var awaiter = action.GetAwaiter();
            awaiter.OnCompleted(() => Callback(awaiter.GetResult()));
            return Callback;

            static void Callback(T instance)
            {
            }
        }
        
        public static async UniTask<T> InstantiateAssetAsync<T>(string address) where T : Object
        {
            // Awaits a load of the address first when the address is not yet in LoadedAssets.
            if (!LoadedAssets.ContainsKey(address))
            {
                await LoadAssetAsync<T>(address);
            }

            var instance = await Addressables.InstantiateAsync(address);
            return instance.GetComponent<T>();
        }

        public static void ReleaseAsset(string address)
        {
            // An address with no recorded load handle is ignored.
            if (LoadOperations.ContainsKey(address))
            {
                Addressables.Release(LoadOperations[address]);
                // Like ReleaseAssetsFromKey, this also drops the entry from LoadedAssets.
                LoadedAssets.Remove(address);
                LoadOperations.Remove(address);
            }
        }

        public static void ReleaseInstance(GameObject instance)
        {
            Addressables.ReleaseInstance(instance);
        }
    }
}
