using Cysharp.Threading.Tasks;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Object = UnityEngine.Object;

namespace Eltato.AssetManagement
{
    /// <summary>
    /// Loading half: each address is loaded once through Addressables; its handle is kept in
    /// LoadOperations and its asset in LoadedAssets until released.
    /// </summary>
    public static partial class AssetManager
    {
        /// <summary>
        /// Blocks until the asset at the address is loaded. An address that is already loaded
        /// gives the same asset without a second load; one that fails gives null and is not kept.
        /// </summary>
        public static T LoadAssetSync<T>(string address) where T : Object
        {
            if (LoadOperations.ContainsKey(address))
            {
                return LoadedAssets[address] as T;
            }

            var operation = Addressables.LoadAssetAsync<T>(address);
            var asset = operation.WaitForCompletion();
            return Keep(address, operation, asset);
        }

        public static async UniTask<T> LoadAssetAsync<T>(string address) where T : Object
        {
            if (LoadOperations.ContainsKey(address))
            {
                return LoadedAssets[address] as T;
            }

            var operation = Addressables.LoadAssetAsync<T>(address);
            var asset = await operation;
            return Keep(address, operation, asset);
        }

        private static T Keep<T>(string address, AsyncOperationHandle<T> operation, T asset) where T : Object
        {
            if (operation.Status != AsyncOperationStatus.Succeeded)
            {
                Addressables.Release(operation);
                return null;
            }

            LoadOperations[address] = operation;
            LoadedAssets[address] = asset;
            return asset;
        }
    }
}
