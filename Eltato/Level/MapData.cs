/*
 * Stores a level map as four quadrant arrays. They are addressed by SlotIndex coordinates running
 * from -size to -1 and from 1 to size on each axis, with no zero row or column. One indexer turns
 * a SlotIndex into a quadrant and a flat offset. The other takes zero-based regular coordinates
 * and converts them to a SlotIndex first. Slots point at their owning room slot through RoomIndex,
 * which GetSlotRoom and ValidateAll follow, and SetSize reshapes all quadrants together and raises
 * OnMapSizeChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.Level
{
    [CreateAssetMenu(fileName = "LevelData", menuName = "Scriptable Objects/Data/Level/Level Data")]
    public class MapData : ScriptableObject
    {
        public string StartRoom;
        public RoomPositioningType PositioningType;
        /// <summary>
        /// Size of one quadrant; the full map is twice this on each axis, as RealSize gives.
        /// </summary>
        [Min(1)] public int xSize;
        [Min(1)] public int ySize;

        /// <summary>
        /// the WHOLE map.
        /// each array is a quadrant
        /// </summary>
        public MapSlot[] topRightChunk = new MapSlot[5];
        public MapSlot[] topLeftChunk = new MapSlot[5];
        public MapSlot[] bottomRightChunk = new MapSlot[5];
        public MapSlot[] bottomLeftChunk = new MapSlot[5];

        public event Action<Vector2Int> OnMapSizeChanged = delegate { };
        public event Action OnUpdateRequested = delegate { };

        /// <summary>
        /// This order decides which slot FindRoom returns first: top right, top left, bottom right,
        /// then bottom left.
        /// </summary>
        public IEnumerable<MapSlot> AllChunk => topRightChunk
            .Concat(topLeftChunk)
            .Concat(bottomRightChunk)
            .Concat(bottomLeftChunk);

        public Vector2Int RealSize => new(RealSizeX, RealSizeY);
        public Vector2Int Size => new(xSize, ySize);

        private int RealSizeX => xSize * 2;
        private int RealSizeY => ySize * 2;

        void OnValidate()
        {
            SetSize(Size);
        }

        public MapSlot this[SlotIndex levelIndex]
        {
            get => GetElement(levelIndex);
            set => SetElement(levelIndex, value);
        }

        /// <summary>
        /// Out-of-range regular coordinates are clamped by RegularIndexToSlot, so they reach an
        /// edge slot instead of failing.
        /// </summary>
        public MapSlot this[Vector2Int regularIndex]
        {
            get => GetElement(RegularIndexToSlot(regularIndex));
            set => SetElement(RegularIndexToSlot(regularIndex), value);
        }

        public SlotIndex RegularIndexToSlot(Vector2Int regularIndex)
        {
            regularIndex.x = Mathf.Clamp(regularIndex.x, 0, RealSizeX - 1);
            regularIndex.y = Mathf.Clamp(regularIndex.y, 0, RealSizeY - 1);

            // The lower half maps to negative indices and the upper half skips zero; with xSize 2,
            // regular x 0, 1, 2, 3 become -2, -1, 1, 2.
            var xIndex = regularIndex.x - xSize + (regularIndex.x < xSize ? 0 : 1);
            var yIndex = regularIndex.y - ySize + (regularIndex.y < ySize ? 0 : 1);

            return new SlotIndex(xIndex, yIndex);
        }

        public Vector2Int SlotIndexToRegular(SlotIndex slotIndex)
        {
            // Inverse of RegularIndexToSlot: with xSize 2, x -2 gives 0, x -1 gives 1 and x 2
            // gives 3.
            var x = slotIndex.x + (slotIndex.x < 0 ? xSize : xSize - 1);
            var y = slotIndex.y + (slotIndex.y < 0 ? ySize : ySize - 1);

            return new Vector2Int(x, y);
        }

        /// <summary>
        /// find the first room witch contains a connection to the roomAddress
        /// </summary>
        public MapSlot FindRoom(string roomAddress)
        {
            var result = AllChunk.FirstOrDefault(c => c.Address == roomAddress);

            if (MapSlot.IsEmpty(result))
            {
                // A missing address raises an exception rather than returning an empty slot, so
                // callers do not check for empty.
                throw new NullReferenceException("Cannot find the Room Address " + roomAddress);
            }
            
            return result;
        }

        public void SetSize(Vector2Int newSize)
        {
            // Each quadrant is resized from the current Size before xSize and ySize change,
            // because Resize2D is given both the old and new shapes.
            topRightChunk = topRightChunk.Resize2D(Size, newSize);
            topLeftChunk = topLeftChunk.Resize2D(Size, newSize);
            bottomRightChunk = bottomRightChunk.Resize2D(Size, newSize);
            bottomLeftChunk = bottomLeftChunk.Resize2D(Size, newSize);

            xSize = newSize.x;
            ySize = newSize.y;

            OnMapSizeChanged.Invoke(Size);
        }

        public bool IsValid(SlotIndex levelIndex)
        {
            // Zero is never valid; with xSize 3, x must be from -3 to -1 or from 1 to 3.
            var validX = Mathf.Abs(levelIndex.x) <= xSize && levelIndex.x != 0;
            var validY = Mathf.Abs(levelIndex.y) <= ySize && levelIndex.y != 0;

            return validX && validY;
        }

        public MapSlot GetSlotRoom(MapSlot slot) => GetSlotRoom(slot.SlotIndex);

        public MapSlot GetSlotRoom(SlotIndex levelIndex)
        {
            // Two lookups: first the slot's RoomIndex, then the slot at that index, which holds
            // the room's own data such as Address.
            var roomIndex = this[levelIndex].RoomIndex;

            return this[roomIndex];
        }

        public void Clear()
        {
            // New arrays of the same lengths, so every slot returns to its default while the map
            // size stays.
            bottomLeftChunk = new MapSlot[bottomLeftChunk.Length];
            bottomRightChunk = new MapSlot[bottomRightChunk.Length];
            topLeftChunk = new MapSlot[topLeftChunk.Length];
            topRightChunk = new MapSlot[topRightChunk.Length];
        }

        public void RequestUpdate()
        {
            OnUpdateRequested.Invoke();
        }

        void ValidateAll()
        {
            foreach (var slot in AllChunk)
            {
                // A reference slot with an empty address takes the address of the room slot it
                // points to.
                if (slot.SlotType == SlotType.Reference && slot.Address == string.Empty)
                {
                    slot.Address = GetSlotRoom(slot).Address;
                }
            }
        }

        void FindIndex(string roomAddress)
        {
            Debug.Log(FindRoom(roomAddress).RoomIndex);
        }

        void ClearSingleSlot(SlotIndex index)
        {
            this[index].Clear();
        }

        MapSlot GetElement(SlotIndex index)
        {
            // Magnitudes minus one give zero-based positions in the quadrant, stored in columns of
            // ySize entries; e.g. ySize 3 and index (-2, 1) read topLeftChunk[3].
            var x = Mathf.Abs(index.x) - 1;
            var y = Mathf.Abs(index.y) - 1;
            var chunkToCheck = GetCorrespondentArray(index);

            return chunkToCheck[ySize * x + y];
        }

        void SetElement(SlotIndex index, MapSlot value)
        {
            var x = Mathf.Abs(index.x) - 1;
            var y = Mathf.Abs(index.y) - 1;
            var chunkToSet = GetCorrespondentArray(index);
            chunkToSet[ySize * x + y] = value;
        }

        /// <summary>
        /// Negative y selects a bottom quadrant and negative x a left one; a zero coordinate falls
        /// on the top or right side.
        /// </summary>
        private MapSlot[] GetCorrespondentArray(SlotIndex index)
        {
            if (index.y < 0)
            {
                return index.x >= 0 ? bottomRightChunk : bottomLeftChunk;
            }

            return index.x >= 0 ? topRightChunk : topLeftChunk;
        }
    }
}
