/*
 * Tracks which slot of the current room the body is in and where the body should stand when a room
 * loads. LevelManager calls Init, then calls GetRoomOffset and UpdateBodyPosition during each
 * load. SetLocalOffset moves the tracked slot within the room and asks the loader to keep
 * neighbouring rooms preloaded.
 */
using System;
using System.Collections.Generic;
using Eltato.Level.Shared;
using UnityEngine;

namespace Eltato.Level
{
    public static class LevelPositionController
    {
        public static event Action OnIndexChange = delegate { };
        
        /// <summary>
        /// The room's SlotIndex plus the last accepted local offset.
        /// </summary>
        public static SlotIndex CurrentIndex => LevelManager.CurrentRoomInfo.Index + localNodeOffset;

        private static MapData mapData;
        private static ILoadRoom roomLoader;
        private static Transform bodyReference;
        private static Vector2 localNodeOffset;
        private static Vector2 lastDoorPosition;

        public static void Init(MapData map, ILoadRoom loader, Transform body)
        {
            mapData = map;
            roomLoader = loader;
            bodyReference = body;
        }

        public static void SetDoorPosition(Vector3 position)
        {
            lastDoorPosition = position;
        }

        public static void UpdateBodyPosition()
        {
            bodyReference.position = GetBodyPosition();
        }

        public static Vector2 GetRoomOffset(Vector2 pivotPosition)
        {
            return GetBodyPosition() - pivotPosition;
        }

        /// <summary>
        /// An offset that leads to an empty slot is ignored: no state changes and OnIndexChange is
        /// not raised.
        /// </summary>
        public static void SetLocalOffset(Vector2 localOffset)
        {
            var nextIndex = LevelManager.CurrentRoomInfo.Index + localOffset;
            var nextSlot = mapData[nextIndex];

            if (MapSlot.IsEmpty(nextSlot))
            {
                return;
            }

            // Must be stored before GetAdjacentRoomsAddresses runs, because that method reads
            // CurrentIndex, which has to point at the new slot.
            localNodeOffset = localOffset;

            // Preloading is refreshed when the new slot has doors or when more than one room is
            // loaded.
            if (nextSlot.DoorDirection != DoorDirection.None || roomLoader.LoadedRoomsCount > 1)
            {
                var adjacentRooms = GetAdjacentRoomsAddresses(nextSlot);
                roomLoader.UpdatePreLoadedRooms(adjacentRooms);
            }
            
            OnIndexChange.Invoke();
        }

        private static List<string> GetAdjacentRoomsAddresses(MapSlot slot)
        {
            var offsets = slot.DoorDirection.ToOffsetList();
            // Starts with the owning room's address, then adds each neighbour lying in a door
            // direction of the slot. Each neighbour index is checked with IsValid before it is
            // read, and an address can appear more than once.
            var result = new List<string> { mapData.GetSlotRoom(slot).Address };

            foreach (var offset in offsets)
            {
                var index = CurrentIndex + offset;
                if (mapData.IsValid(index) && !mapData[index].IsEmpty())
                {
                    result.Add(mapData[index].Address);
                }
            }

            return result;
        }

        /// <summary>
        /// DoorPosition uses the last SetDoorPosition value, BodyPosition uses the body's transform
        /// with z dropped, and any other type uses the origin.
        /// </summary>
        private static Vector2 GetBodyPosition() => mapData.PositioningType switch
        {
            RoomPositioningType.DoorPosition => lastDoorPosition,
            RoomPositioningType.BodyPosition => bodyReference.position,
            _ => Vector3.zero
        };
    }
}
