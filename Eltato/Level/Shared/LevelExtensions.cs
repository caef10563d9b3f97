/*
 * Converts between unit grid vectors and DoorDirection values, and reverses a door side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Level.Shared
{
    public static class LevelExtensions
    {
        /// <summary>
        /// Any vector other than the four unit steps, such as (1, 1) or (2, 0), gives None.
        /// </summary>
        public static DoorDirection ToDoorDirection(this Vector2Int direction)
        {
            if (direction == Vector2Int.right) return DoorDirection.Right;
            if (direction == Vector2Int.left) return DoorDirection.Left;
            if (direction == Vector2Int.up) return DoorDirection.Up;
            if (direction == Vector2Int.down) return DoorDirection.Down;

            return DoorDirection.None;
        }

        /// <summary>
        /// Each flag is tested on its own, so a combined value gives several vectors in the order
        /// right, left, up, down; Right | Up gives [right, up].
        /// </summary>
        public static List<Vector2Int> ToOffsetList(this DoorDirection direction)
        {
            var hasFlag = new List<Vector2Int>();

            if (direction.HasFlag(DoorDirection.Right)) hasFlag.Add(Vector2Int.right);
            if (direction.HasFlag(DoorDirection.Left)) hasFlag.Add(Vector2Int.left);
            if (direction.HasFlag(DoorDirection.Up)) hasFlag.Add(Vector2Int.up);
            if (direction.HasFlag(DoorDirection.Down)) hasFlag.Add(Vector2Int.down);

            return hasFlag;
        }

        /// <summary>
        /// Only single sides are reversed; a combined value falls to the default and gives None.
        /// DoorMap uses this to turn the side it stands on into the side from which the player
        /// enters the next room.
        /// </summary>
        public static DoorDirection Reverse(this DoorDirection doorDirection)
        {
            return doorDirection switch
            {
                DoorDirection.None => DoorDirection.None,
                DoorDirection.Up => DoorDirection.Down,
                DoorDirection.Down => DoorDirection.Up,
                DoorDirection.Left => DoorDirection.Right,
                DoorDirection.Right => DoorDirection.Left,
                _ => DoorDirection.None
            };
        }

        /// <summary>
        /// Each component kept between 0 and its maximum, as a pixel inside a texture: (12, -3)
        /// clamped to 10, 10 gives (10, 0).
        /// </summary>
        public static Vector2Int Clamp(this Vector2Int value, int maxX, int maxY)
        {
            return new Vector2Int(Mathf.Clamp(value.x, 0, maxX), Mathf.Clamp(value.y, 0, maxY));
        }
    }
}
