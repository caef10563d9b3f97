/*
 * Vectors read as ranges: x is the minimum and y the maximum.
 */
using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class VectorExtensions
    {
        /// <summary>
        /// A random float between x and y.
        /// </summary>
        public static float RandomRange(this Vector2 range)
        {
            return Random.Range(range.x, range.y);
        }

        /// <summary>
        /// A random int between x and y, both included: (2, 2) always gives 2.
        /// </summary>
        public static int RandomRange(this Vector2Int range)
        {
            return Random.Range(range.x, range.y + 1);
        }

        /// <summary>
        /// The value in both x and y, so a single delay can be taken off a range.
        /// </summary>
        public static Vector2 ToVector(this float value)
        {
            return new Vector2(value, value);
        }

        /// <summary>
        /// A range of one value: 3 gives (3, 3), so adding it raises both ends.
        /// </summary>
        public static Vector2Int ToVector(this int value)
        {
            return new Vector2Int(value, value);
        }
    }
}
