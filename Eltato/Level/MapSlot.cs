/*
 * Describes one slot of the level grid in serializable form: a cell of a room built from a
 * MapReference, a room's first cell built from a Room, or an empty slot. Door flags, reference
 * type and the wall setting are taken from the cell, and RoomIndex ties together the cells of one
 * room.
 */
using Eltato.Shared.Enums;
using UnityEngine;

namespace Eltato.Level
{
    [System.Serializable]
    public class MapSlot
    {
        public SlotIndex RoomIndex;
        public SlotIndex SlotIndex;
        public GameArea SlotArea;
        public SlotType SlotType;
        public DoorDirection DoorDirection;
        public ReferenceType ReferenceType;
        public bool ForceWall;

        /// <summary>
        /// Addressable Address for room/map reference
        /// </summary>
        public string Address;

        public string RoomTerm;

        public MapSlot(MapReference reference, SlotIndex slotIndex, SlotIndex roomIndex, string address)
        {
            ReferenceType = reference.ReferenceType;
            DoorDirection = reference.GetDoorDirectionsEnum();
            ForceWall = reference.ForceWall;
            SlotIndex = slotIndex;
            RoomIndex = roomIndex;
            SlotType = SlotType.Reference;

            Address = address;
        }

        /// <summary>
        /// A room's first cell serves as its room index, so here RoomIndex equals SlotIndex.
        /// </summary>
        public MapSlot(Room room, SlotIndex slotIndex, string address, string roomTerm)
        {
            ReferenceType = room.FirstMap.ReferenceType;
            DoorDirection = room.FirstMap.GetDoorDirectionsEnum();
            ForceWall = room.FirstMap.ForceWall;
            SlotArea = room.RoomArea;
            SlotType = SlotType.Room;

            SlotIndex = slotIndex;
            RoomIndex = slotIndex;

            Address = address;
            RoomTerm = roomTerm;
        }

        /// <summary>
        /// Only the type and the index are set; every other field keeps its default.
        /// </summary>
        public MapSlot(SlotIndex slotIndex)
        {
            SlotType = SlotType.Empty;
            SlotIndex = slotIndex;
        }

        public static bool IsEmpty(MapSlot slot) => slot == null || slot.IsEmpty();

        public bool IsEmpty() => SlotType == SlotType.Empty;

        public bool HasDoorAt(DoorDirection direction) => DoorDirection.HasFlag(direction);

        /// <summary>
        /// Gives the distance from the room's first slot with index zero skipped; slot (3, 1) in
        /// room (1, 1) gives (2, 0).
        /// </summary>
        public Vector2 GetRoomOffset() => SlotIndex.FindOffset(RoomIndex);

        /// <summary>
        /// Resets RoomIndex to SlotIndex.one; SlotIndex, ReferenceType, ForceWall and RoomTerm keep
        /// their values.
        /// </summary>
        public void Clear()
        {
            SlotType = SlotType.Empty;
            Address = string.Empty;
            RoomIndex = SlotIndex.one;
            DoorDirection = DoorDirection.None;
        }

        public static bool HasSameRoom(MapSlot a, MapSlot b) => a.HasSameRoom(b);
        public bool HasSameRoom(MapSlot mapSlot) => RoomIndex == mapSlot.RoomIndex;
    }
}
