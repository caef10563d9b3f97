/*
 * Moves a collider's object as a hit pushes it.
 */
using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class Collider2DExtensions
    {
        /// <summary>
        /// Pushes the collider's object sideways by the distance, to the side of the direction's
        /// sign, stopping short at the first obstacle there.
        /// </summary>
        public static void Knockback(this Collider2D collider, float distance, LayerMask obstacles, float direction)
        {
            var bounds = collider.bounds;
            var side = new Vector2(Mathf.Sign(direction), 0f);
            var hit = Physics2D.Raycast(bounds.center, side, bounds.extents.x + distance, obstacles);
            var push = hit ? Mathf.Max(0f, hit.distance - bounds.extents.x) : distance;
            collider.transform.position += (Vector3)(side * push);
        }
    }
}
