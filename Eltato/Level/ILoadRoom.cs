/*
 * Contract for loading, instantiating and releasing rooms by address, with an awaitable fade out,
 * a synchronous fade in, and a call that replaces the set of preloaded addresses.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Eltato.Level
{
    public interface ILoadRoom
    {
        int LoadedRoomsCount { get; }
        IEnumerable<string> LoadedRoomsAddresses { get; }
        UniTask FadeOut();
        void FadeIn();
        UniTask<Room> GetLoadedRoom(string roomAddress);
        UniTask<Room> InstantiateRoom(string roomAddress, Vector2 roomPosition);
        UniTask ReleaseRoomInstance(Room roomInstance);
        void UpdatePreLoadedRooms(List<string> addresses);
    }
}
