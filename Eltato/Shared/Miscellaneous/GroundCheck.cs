using Eltato.Player;
using UnityEngine;

namespace Eltato.Shared.Miscellaneous
{
    /// <summary>
    /// A row of rays spread evenly across a width and cast for a distance; the ground is found when
    /// any of them hits. The row starts at the origin, moved back by the contact offset.
    /// </summary>
    public class GroundCheck
    {
        private readonly Vector3 castDirection;
        private readonly Vector3 spreadDirection;
        private readonly float width;
        private readonly float distance;
        private readonly int rayCount;

        public GroundCheck(Vector3 castDirection, Vector3 spreadDirection, float width, float distance, int rayCount)
        {
            this.castDirection = castDirection;
            this.spreadDirection = spreadDirection;
            this.width = width;
            this.distance = distance;
            this.rayCount = rayCount;
        }

        public bool CheckGround(Vector3 origin, LayerMask layerMask)
        {
            var spacing = RaycastChecker.GetRaycastSpacing(width, rayCount);

            for (var i = 0; i < rayCount; i++)
            {
                if (Physics2D.Raycast(GetRayOrigin(origin, castDirection, spreadDirection, spacing, i), castDirection, distance, layerMask))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Draws the rays of a check cast down and spread to the right.
        /// </summary>
        public static void DrawGizmos(Vector3 origin, int rayCount, float width, float distance)
        {
            var spacing = RaycastChecker.GetRaycastSpacing(width, rayCount);

            for (var i = 0; i < rayCount; i++)
            {
                var rayOrigin = GetRayOrigin(origin, Vector3.down, Vector3.right, spacing, i);
                Gizmos.DrawLine(rayOrigin, rayOrigin + Vector3.down * distance);
            }
        }

        private static Vector3 GetRayOrigin(Vector3 origin, Vector3 castDirection, Vector3 spreadDirection, float spacing, int index)
        {
            return origin - (castDirection + spreadDirection) * Physics2D.defaultContactOffset + spreadDirection * (spacing * index);
        }
    }
}
