// Stand-in for Unity's UnityEngine API, written for this project: physics is not simulated. A ray, an
// overlap box and an overlap point are tested against the world boxes of the active 2D box colliders on
// the layers asked for (axis-aligned, rotation ignored), so a floor or wall made in code is found; other
// queries find nothing. Contacts come from EngineLoop.DeliverTrigger/DeliverCollision.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>A ray's hit; a ray that hits nothing reads as false.</summary>
    public struct RaycastHit2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public Collider2D collider { get; set; }
        public Transform transform => collider ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        /// <summary>Every layer but "Ignore Raycast" (2), as in Unity.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static float defaultContactOffset { get; set; } = 0.01f;

        /// <summary>Kept until set back: the host's contacts between the two are not delivered meanwhile.</summary>
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
            => EngineLoop.Ignore(collider1, collider2, ignore);

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => EngineLoop.Ignored(collider1, collider2);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => Boxes(layerMask).FirstOrDefault(box => box.bounds.Contains(point));

        /// <summary>The boxes that overlap the box at <paramref name="point"/> of <paramref name="size"/>; the angle is ignored.</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
            => Boxes(layerMask).Where(box => box.bounds.Intersects(new Bounds(point, size))).ToArray<Collider2D>();

        /// <summary>The active, enabled box colliders on the layers of the mask.</summary>
        private static IEnumerable<BoxCollider2D> Boxes(int layerMask)
            => Object.FindObjectsOfType<BoxCollider2D>().Where(box => box.enabled && (layerMask & (1 << box.gameObject.layer)) != 0);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);

        /// <summary>
        /// The nearest box the ray reaches within the distance; a ray that starts inside a box hits
        /// it at its origin, with the normal against the ray, as Unity's queries do.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            RaycastHit2D nearest = default;
            foreach (BoxCollider2D box in Boxes(layerMask))
            {
                if (!Enter(box.bounds, origin, direction, distance, out float at, out Vector2 normal)) continue;
                if (nearest && nearest.distance <= at) continue;
                nearest = new RaycastHit2D { collider = box, distance = at, point = origin + direction * at, normal = normal };
            }
            return nearest;
        }

        /// <summary>Where the ray enters the box (slab test on x then y) and the face it crosses.</summary>
        private static bool Enter(Bounds box, Vector2 origin, Vector2 direction, float distance, out float enter, out Vector2 normal)
        {
            enter = 0f;
            float exit = distance;
            normal = -direction;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = origin[axis], d = direction[axis], min = box.min[axis], max = box.max[axis];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }
                float near = ((d > 0f ? min : max) - o) / d, far = ((d > 0f ? max : min) - o) / d;
                if (near > enter)
                {
                    enter = near;
                    normal = axis == 0 ? new Vector2(-Math.Sign(d), 0f) : new Vector2(0f, -Math.Sign(d));
                }
                exit = Math.Min(exit, far);
                if (enter > exit) return false;
            }
            return true;
        }
    }
}
