/*
 * Loads room prefabs by Addressable address and keeps their load handles in a dictionary, so a
 * room that is asked for again reuses the same load. UpdatePreLoadedRooms keeps that cache in step
 * with a list of wanted addresses, and GetLoadedRoom awaits a cached prefab. InstantiateRoom
 * creates scene copies through Addressables, apart from the cache. The class also drives an
 * optional fade animator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Eltato.Level
{
    public class RoomLoader : MonoBehaviour, ILoadRoom
    {
        [SerializeField] private string fadeInState = "FadeIn";
        [SerializeField] private string fadeOutState = "FadeOut";

        [Tooltip("If you don't wanna fade, disable the animator")] 
        [SerializeField] private Animator fadeAnimator; 

        /// <summary>
        /// Stripped from instance names so that a spawned room carries its prefab's name.
        /// </summary>
        private const string PrefabInstanceSuffix = "(Clone)";
        private UnityEngine.Vector3 doorPosition;
        private readonly Dictionary<string, AsyncOperationHandle<GameObject>> loadedRooms = new();
        public int LoadedRoomsCount => loadedRooms.Count;
        public IEnumerable<string> LoadedRoomsAddresses => loadedRooms.Keys;

        /// <summary>
        /// Releases every cached prefab handle; room instances are released separately through
        /// ReleaseRoomInstance.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var asyncHandler in loadedRooms.Values)
            {
                Addressables.Release(asyncHandler);
            }
        }

        public void FadeIn() => fadeAnimator.Play(fadeInState);

        public async UniTask FadeOut()
        {
            // Returns at once when the animator is disabled or inactive, so no fade is awaited.
            if (!fadeAnimator.isActiveAndEnabled)
                return;

            fadeAnimator.Play(fadeOutState);
            await UniTask.WaitUntil(() => fadeAnimator.IsPlaying(fadeOutState));
        }

        /// <summary>
        /// Instantiates a room and auto update it's name
        /// </summary>
        public async UniTask<Room> InstantiateRoom(string roomAddress, Vector2 roomPosition)
        {
            var instance = await Addressables.InstantiateAsync(roomAddress, roomPosition, Quaternion.identity);
    
            instance.name = instance.name.RemoveSection(PrefabInstanceSuffix);

            var room = instance.GetComponent<Room>();

            return room;
        }

        public async UniTask ReleaseRoomInstance(Room roomInstance)
        {
            Addressables.ReleaseInstance(roomInstance.gameObject);

            await UniTask.Delay(TimeSpan.FromSeconds(Time.fixedUnscaledDeltaTime), DelayType.UnscaledDeltaTime);
        }

        public async UniTask<Room> GetLoadedRoom(string roomAddress)
        {
            // Loads on demand; the handle is stored before it is awaited, so calls for the same
            // address share one load.
            if (!loadedRooms.ContainsKey(roomAddress))
                LoadRoomInMemory(roomAddress);

            var asyncHandle = loadedRooms[roomAddress];
            await asyncHandle;

            var room = asyncHandle.Result.GetComponent<Room>();
            return room;
        }

        public void UpdatePreLoadedRooms(List<string> addresses)
        {
            // Materialised with ToList so that entries can be removed from the dictionary inside
            // the loop.
            var keysToRemove = loadedRooms.Keys.Where(loadedRoom => !addresses.Contains(loadedRoom)).ToList();

            foreach (var toRemove in keysToRemove)
            {
                // Releasing drops this loader's hold on the prefab before its key is removed.
                Addressables.Release(loadedRooms[toRemove]);
                loadedRooms.Remove(toRemove);
            }

            // Evaluated lazily during the loop, and LoadRoomInMemory skips known keys, so an
            // address listed twice is loaded once.
            var notLoadedAddresses = addresses.Where(address => !loadedRooms.ContainsKey(address));

            foreach (var newToLoad in notLoadedAddresses)
            {
                LoadRoomInMemory(newToLoad);
            }
        }

        private void LoadRoomInMemory(string roomAddress)
        {
            if (loadedRooms.ContainsKey(roomAddress))
                return;

            var operation = Addressables.LoadAssetAsync<GameObject>(roomAddress);
            loadedRooms[roomAddress] = operation;
        }
    }
}
