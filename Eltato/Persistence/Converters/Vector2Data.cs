/*
 * Holds a position as the two floats a save keeps, with explicit conversions to and from Vector3.
 */
using System;
using UnityEngine;

namespace Eltato.Persistence.Converters
{
    /// <summary>
    /// A position as saved: x and y only.
    /// </summary>
    [Serializable]
    public struct Vector2Data
    {
        public float x;
        public float y;

        public Vector2Data(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Drops z, so (1, 2, 5) is saved as (1, 2).
        /// </summary>
        public static explicit operator Vector2Data(Vector3 vector) => new Vector2Data(vector.x, vector.y);

        /// <summary>
        /// The restored vector always has a z of zero.
        /// </summary>
        public static explicit operator Vector3(Vector2Data data) => new Vector3(data.x, data.y);
    }
}
