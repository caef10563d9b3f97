/*
 * Grid index whose coordinates skip zero, so each axis runs ..., -2, -1, 1, 2, ... Constructors
 * replace a zero with 1, and addition steps over zero through SumIndex. FindOffset measures the
 * distance back, so index and offset arithmetic stay consistent across the origin. Strings use the
 * same "x, y" form that ToString writes.
 */
using System;
using UnityEngine;

namespace Eltato.Level
{
    [Serializable]
    public struct SlotIndex
    {
        public int x;
        public int y;

        public SlotIndex(int x, int y)
        {
            if (x == 0) x = 1;
            if (y == 0) y = 1;

            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Zero is replaced before the cast, and the cast truncates toward zero. The implicit
        /// Vector2 conversion floors instead, so -1.5 gives -1 here and -2 there.
        /// </summary>
        public SlotIndex(Vector2 slot)
        {
            if (slot.x == 0) slot.x = 1;
            if (slot.y == 0) slot.y = 1;

            x = (int)slot.x;
            y = (int)slot.y;
        }

        public static SlotIndex operator +(SlotIndex indexA, SlotIndex indexB)
        {
            var x = SumIndex(indexA.x, indexB.x);
            var y = SumIndex(indexA.y, indexB.y);

            return new SlotIndex(x, y);
        }

        public static SlotIndex operator +(SlotIndex indexA, Vector2 indexB)
        {
            var x = SumIndex(indexA.x, Mathf.FloorToInt(indexB.x));
            var y = SumIndex(indexA.y, Mathf.FloorToInt(indexB.y));

            return new SlotIndex(x, y);
        }

        /// <summary>
        /// Negates and then adds, so subtraction also skips zero: (2, 1) minus (3, 1) gives (-2,
        /// -1).
        /// </summary>
        public static SlotIndex operator -(SlotIndex indexA, SlotIndex indexB)
        {
            var result = indexA + -indexB;
            return result;
        }

        public static SlotIndex operator -(SlotIndex index)
        {
            return new SlotIndex(-index.x, -index.y);
        }

        public static bool operator ==(SlotIndex indexA, SlotIndex indexB)
        {
            return indexA.x == indexB.x && indexA.y == indexB.y;
        }

        public static bool operator !=(SlotIndex indexA, SlotIndex indexB)
        {
            return !(indexA == indexB);
        }

        public static implicit operator SlotIndex(Vector2 index)
        {
            var floorToInt = Vector2Int.FloorToInt(index);
            return new SlotIndex(floorToInt.x, floorToInt.y);
        }

        public static implicit operator Vector2(SlotIndex index) => new Vector2(index.x, index.y);

        /// <summary>
        /// Accepts only the "x, y" form, with a comma and one space; anything else throws, and a
        /// parsed 0 becomes 1.
        /// </summary>
        public static implicit operator SlotIndex(string index)
        {
            var loadIndexes = index.Split(", ");
            if (loadIndexes.Length == 2 && int.TryParse(loadIndexes[0], out var x) && int.TryParse(loadIndexes[1], out var y))
                return new SlotIndex(x, y);

            throw new Exception("Invalid string data, can't convert " + index + " to " + typeof(SlotIndex).Name);
        }

        public override string ToString() => $"{x}, {y}";

        public bool Equals(SlotIndex other) => x == other.x && y == other.y;

        public override bool Equals(object obj)
        {
            if (obj is SlotIndex slotIndex)
                return Equals(slotIndex);

            return false;
        }

        /// <summary>
        /// The hash agrees with Equals, so the struct works as a dictionary or set key.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(x, y);

        /// <summary>
        /// Adds while skipping zero. Same signs add plainly, so 2 + 3 gives 5. Crossing the origin
        /// removes one step: 1 + -3 gives -3 (1, -1, -2, -3), and -1 + 3 gives 3. Equal magnitudes
        /// land on -1 or 1, so 2 + -2 gives -1. Unity's Mathf.Sign counts 0 as positive.
        /// </summary>
        public static int SumIndex(int original, int summedQuantity = 1)
        {
            var result = original + summedQuantity;

            var originalSign = Mathf.Sign(original);
            var addedSign = Mathf.Sign(summedQuantity);

            if (Mathf.Approximately(originalSign, addedSign))
                return result;
            
            if (Mathf.Abs(original) == Mathf.Abs(summedQuantity))
            {
                return originalSign != 1 || addedSign != -1 ? 1 : -1;
            }
            
            if (originalSign == 1 && addedSign == -1)
            {
                if (original > Mathf.Abs(summedQuantity))
                    return result; //No change
                if (Mathf.Abs(summedQuantity) > original)
                    return result - 1; //Reaches current position into 1 + to next
            }

            if (originalSign == -1 && addedSign == 1)
            {
                if (summedQuantity > Mathf.Abs(original))
                    return result + 1;
                return result;
            }

            return result;
        }

        public static int SubtractIndex(int original, int subtractedQuantity = 1) => SumIndex(original, -subtractedQuantity);

        public static Vector2 FindOffset(SlotIndex finalIndex, SlotIndex startIndex)
        {
            var x = FindOffset(finalIndex.x, startIndex.x);
            var y = FindOffset(finalIndex.y, startIndex.y);

            return new Vector2(x, y);
        }

        public Vector2 FindOffset(SlotIndex startIndex) => FindOffset(this, startIndex);

        /// <summary>
        /// Inverse of SumIndex on one axis. Same signs subtract plainly, while opposite signs drop
        /// one step for the missing zero; a = 2, b = -1 gives 2, and a = -1, b = 1 gives -1.
        /// </summary>
        private static int FindOffset(int a, int b)
        {
            if ((int)Mathf.Sign(a) == (int)Mathf.Sign(b))
                return a - b;
            
            return b >= 0 ? a - b + 1 : a - b - 1;
        }

        /// <summary>
        /// Used as the starting or reset index by RoomInfo and MapSlot.Clear.
        /// </summary>
        public static SlotIndex one = new SlotIndex(1, 1);
    }
}
