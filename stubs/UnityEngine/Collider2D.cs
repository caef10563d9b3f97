// Stand-in for Unity's UnityEngine API, written for this project: 2D colliders hold their values;
// physics is not simulated, so contacts come from EngineLoop.DeliverTrigger/DeliverCollision.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public bool usedByComposite { get; set; }

        /// <summary>The rigidbody on the collider's object or the nearest parent, as in Unity.</summary>
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>No shape is simulated, so the closest point is the collider's own position.</summary>
        public Vector2 ClosestPoint(Vector2 position) => (Vector2)transform.position + offset;

        /// <summary>The world box around the shape: a box's size or a circle's diameter, scaled.</summary>
        public virtual Bounds bounds => new Bounds((Vector2)transform.position + offset, Vector3.Scale(ShapeSize, transform.lossyScale));

        private protected virtual Vector2 ShapeSize => Vector2.zero;

        /// <summary>Contacts are not simulated, so no two colliders touch.</summary>
        public bool IsTouching(Collider2D collider) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public float edgeRadius { get; set; }

        private protected override Vector2 ShapeSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        private protected override Vector2 ShapeSize => new Vector2(radius * 2f, radius * 2f);
    }

    /// <summary>Merges the shapes of its object's colliders that are used by it.</summary>
    public class CompositeCollider2D : Collider2D
    {
        /// <summary>The box around the merged shapes; with none, a point at the object.</summary>
        public override Bounds bounds
        {
            get
            {
                var shapes = GetComponents<Collider2D>().Where(shape => shape.usedByComposite).ToArray();
                if (shapes.Length == 0) return base.bounds;
                Bounds box = shapes[0].bounds;
                foreach (Collider2D shape in shapes)
                {
                    box.Encapsulate(shape.bounds.min);
                    box.Encapsulate(shape.bounds.max);
                }
                return box;
            }
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider, Collider2D otherCollider)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
