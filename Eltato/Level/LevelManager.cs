/*
 * Moves the game between rooms of a MapData grid. A load fades out, fetches the target room from
 * an ILoadRoom and finds a pivot point in that room. It then instantiates the room so the pivot
 * meets the body or door position that LevelPositionController supplies. Initialize must run
 * first, because every other member reads the map and loader it stores. Both public load paths, by
 * address or by SlotIndex, end in LoadNewRoom, which swaps the room instance, shifts the room info
 * records, moves the body, restores time scale and raises OnLoadFinished before fading back in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Level
{
    public static class LevelManager
    {
        /// <summary>
        /// Starts as an empty delegate so Invoke needs no null check. Raised after the new room is
        /// placed and the body moved, before the fade-in. It carries the direction passed to the
        /// load call, or None for special-point loads.
        /// </summary>
        public static event Action<Room, DoorDirection> OnLoadFinished = delegate { };

        /// <summary>
        /// Raised once time scale is already 0, just before the loader's fade-out is awaited;
        /// OnFadeOutEnd follows when that completes.
        /// </summary>
        public static event Action OnFadeOutStart = delegate { };

        public static event Action OnFadeOutEnd = delegate { };

        private static ILoadRoom roomLoader;
        /// <summary>
        /// Stays null until the first load, so the first LoadNewRoom has no instance to release.
        /// </summary>
        private static Room currentRoom;
        private static MapData mapData;

        /// <summary>
        /// Both records are created once and updated in place, so a held reference always shows the
        /// latest data.
        /// </summary>
        public static RoomInfo CurrentRoomInfo { get; } = new RoomInfo();
        public static RoomInfo PreviousRoomInfo { get; } = new RoomInfo();
        /// <summary>
        /// The room's own index plus the local offset LevelPositionController keeps inside that
        /// room.
        /// </summary>
        public static SlotIndex CurrentIndex => LevelPositionController.CurrentIndex;
        public static IEnumerable<string> LoadedRooms => roomLoader.LoadedRoomsAddresses;
        /// <summary>
        /// Null until Initialize. After that it holds every non-empty slot whose reference type is
        /// SavePoint, gathered once, so later map edits are not reflected.
        /// </summary>
        public static List<SlotIndex> RoomsWithSavePoint { get; private set; }
        public static bool IsLoading{ get; private set; }

        public static void Initialize(MapData data, ILoadRoom loader, Transform body)
        {
            LevelPositionController.Init(data, loader, body);
            mapData = data;
            roomLoader = loader;
            RoomsWithSavePoint = mapData.AllChunk.Where(s => !s.IsEmpty() && s.ReferenceType == ReferenceType.SavePoint).Select(s => s.SlotIndex).ToList();
        }

        /// <summary>
        /// Goes through the slot's RoomIndex to the owning room slot and returns that slot's
        /// RoomTerm.
        /// </summary>
        public static string GetRoomName(SlotIndex slotIndex) => mapData.GetSlotRoom(slotIndex).RoomTerm;

        /// <summary>
        /// FindRoom throws when no slot has this address, so an unknown address fails before any
        /// fade begins.
        /// </summary>
        public static async UniTask LoadRoomAsync(string roomAddress, DoorDirection doorDirection = DoorDirection.None)
        {
            await LoadRoomAsync(mapData.FindRoom(roomAddress).RoomIndex, doorDirection);
        }

        public static async UniTask LoadRoomAsync(SlotIndex slotIndex, DoorDirection doorDirection = DoorDirection.None)
        {
            // A call made while IsLoading is set returns at once; nothing is queued and the caller
            // gets no signal.
            if (IsLoading)
            {
                return;
            }
            
            var mapSlot = mapData[slotIndex];

            // An empty target slot ends the call before any fade, so time scale and the current
            // room stay unchanged.
            if (MapSlot.IsEmpty(mapSlot))
            {
                return;
            }

            // Fading out sets timeScale to 0, and only LoadNewRoom puts it back to 1. An exception
            // before LoadNewRoom starts leaves the game paused.
            await FadeOut();

            var newRoom = await roomLoader.GetLoadedRoom(mapSlot.Address);
            // The pivot is the room reference at this slot's offset within the room, taken at its
            // side for doorDirection.
            var pivotPositionOffset = mapSlot.GetRoomOffset();
            var pivotPosition = newRoom.FindReferenceByOffset(pivotPositionOffset).GetPosition(doorDirection);

            await LoadNewRoom(mapSlot, pivotPosition, doorDirection);
        }

        public static async UniTask LoadRoomAsyncAtSpecialPoint(string address, ReferenceType type)
        {
            await LoadRoomAsyncAtSpecialPoint(mapData.FindRoom(address).RoomIndex, type);
        }

        public static async UniTask LoadRoomAsyncAtSpecialPoint(SlotIndex slotIndex, ReferenceType type)
        {
            if (IsLoading)
            {
                return;
            }
            
            var mapSlot = mapData[slotIndex];

            if (MapSlot.IsEmpty(mapSlot))
            {
                return;
            }

            await FadeOut();

            var newRoom = await roomLoader.GetLoadedRoom(mapSlot.Address);
            var pivotPositionOffset = mapSlot.GetRoomOffset();
            var pivotPosition = newRoom.FindReferenceByOffset(pivotPositionOffset);
            
            // When the reference at the slot's offset is not of the wanted type, the room is
            // searched for a special map of that type. If none is found, or its type differs, the
            // slot's own reference is kept as the fallback.
            if (pivotPosition.ReferenceType != type)
            {
                var specialPosition = newRoom.FindSpecialMap(type, out _);

                if (specialPosition && specialPosition.ReferenceType == type)
                {
                    pivotPosition = specialPosition;
                }
            }
            // This point comes from the chosen reference's special position, not a door side,
            // hence DoorDirection.None for the load.
            var specialPosition2 = pivotPosition.GetSpecialPosition();

            await LoadNewRoom(mapSlot, specialPosition2, DoorDirection.None);
        }

        /// <summary>
        /// Keeps IsLoading set for the whole swap. Order matters here: the old instance is released
        /// before the new one is created, and PreviousRoomInfo copies CurrentRoomInfo before it is
        /// overwritten. UpdateBodyPosition then runs once the new room info is in place.
        /// </summary>
        private static async UniTask LoadNewRoom(MapSlot mapSlot, Vector3 pivotPosition, DoorDirection doorDirection = DoorDirection.None)
        {
            IsLoading = true;
            
            try
            {
                if (currentRoom != null)
                {
                    await roomLoader.ReleaseRoomInstance(currentRoom);
                }

                // Offset is body position minus pivot; e.g. body at (10, 0) and pivot at (2, 1)
                // give (8, -1), passed to the loader as the room's world offset.
                var worldOffset = LevelPositionController.GetRoomOffset(pivotPosition);
                currentRoom = await roomLoader.InstantiateRoom(mapSlot.Address, worldOffset);
                PreviousRoomInfo.UpdateInfo(CurrentRoomInfo);
                CurrentRoomInfo.UpdateInfo(currentRoom.name, currentRoom.RoomArea, mapSlot.Address, mapSlot.RoomIndex);
                LevelPositionController.UpdateBodyPosition();
                Time.timeScale = 1;
                // Listeners run with time already back at scale 1 and before FadeIn is requested.
                OnLoadFinished.Invoke(currentRoom, doorDirection);
                roomLoader.FadeIn();
            }
            finally
            {
                // Also on an exception, so the game is not left paused with every later load dropped.
                Time.timeScale = 1;
                IsLoading = false;
            }
        }

        private static async UniTask FadeOut()
        {
            // Time is frozen before the fade-out starts, so gameplay stays stopped through the
            // fade and the room fetch.
            Time.timeScale = 0;
            OnFadeOutStart.Invoke();
            await roomLoader.FadeOut();
            OnFadeOutEnd.Invoke();
        }
    }
}
