/*
 * Ready-made collections: grid neighbour offsets and filled arrays.
 */
using UnityEngine;

namespace Eltato.Shared.Utils
{
    public static class CollectionUtils
    {
        /// <summary>
        /// The offsets of a grid cell's four neighbours: left, right, up and down.
        /// </summary>
        public static readonly Vector2Int[] IntSides = { Vector2Int.left, Vector2Int.right, Vector2Int.up, Vector2Int.down };

        /// <summary>
        /// An array of count copies of the value.
        /// </summary>
        public static T[] CreateRepeatedArray<T>(int count, T value)
        {
            var array = new T[count];
            System.Array.Fill(array, value);
            return array;
        }
    }
}
