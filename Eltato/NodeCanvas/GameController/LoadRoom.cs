using System;
using Eltato.Level;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Eltato.NodeCanvas.GameController
{
    [Category("Eltato/Game Manager")]
    [Description("Loads a room based on its information")]
    public class LoadRoom : ActionTask
    {
        public enum RoomInfoType
        {
            SpecificRoomIndex,
            SpecificRoomAddress,
            IndexOffset
        }

        public BBParameter<ReferenceType> referenceType;
        public RoomInfoType roomInfoType;
        [ShowIf(nameof(roomInfoType), (int)RoomInfoType.SpecificRoomIndex)]
        public BBParameter<SlotIndex> index;
        [ShowIf(nameof(roomInfoType), (int)RoomInfoType.SpecificRoomAddress)]
        public BBParameter<string> address;
        [ShowIf(nameof(roomInfoType), (int)RoomInfoType.IndexOffset)] 
        public BBParameter<Vector2Int> offset;

        protected override string info
        {
            get
            {
                string value = roomInfoType switch
                {
                    RoomInfoType.SpecificRoomIndex => $"{index}",
                    RoomInfoType.SpecificRoomAddress => $"{address}",
                    RoomInfoType.IndexOffset => $"{offset} Offset",
                    _ => ""
                };
                return $"Load {value}";
            }
        }
        
        protected override void OnExecute()
        {
            switch (roomInfoType)
            {
                case RoomInfoType.SpecificRoomIndex:
                    // Only the field matching roomInfoType is used; the other two parameters are
                    // ignored even if set.
                    LevelManager.LoadRoomAsyncAtSpecialPoint(index.value, referenceType.value);
                    break;
                case RoomInfoType.SpecificRoomAddress:
                    LevelManager.LoadRoomAsyncAtSpecialPoint(address.value, referenceType.value);
                    break;
                case RoomInfoType.IndexOffset:
                    // Adds the offset to the current room index, e.g. current (3,2) with offset
                    // (1,0) loads room (4,2).
                    LevelManager.LoadRoomAsyncAtSpecialPoint(LevelManager.CurrentIndex + (Vector2)offset.value, referenceType.value);
                    break;
                default:
                    // Reached only if roomInfoType holds a value outside the enum, such as a stale
                    // serialized number.
                    throw new ArgumentOutOfRangeException();
            }
            // Succeeds as soon as the async load starts, not when the room is ready.
            EndAction(true);
        }
    }
}
