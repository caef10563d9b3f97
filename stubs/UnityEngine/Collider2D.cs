// Stand-in for Unity's UnityEngine API, written for this project: 2D colliders hold their values;
// physics is not simulated, so contacts come from EngineLoop.DeliverTrigger/DeliverCollision.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The rigidbody on the collider's object or the nearest parent, as in Unity.</summary>
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>No shape is simulated, so the closest point is the collider's own position.</summary>
        public Vector2 ClosestPoint(Vector2 position) => (Vector2)transform.position + offset;

        /// <summary>The world box around the shape: a box's size or a circle's diameter, scaled.</summary>
        public Bounds bounds => new Bounds((Vector2)transform.position + offset, Vector3.Scale(ShapeSize, transform.lossyScale));

        private protected virtual Vector2 ShapeSize => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        private protected override Vector2 ShapeSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        private protected override Vector2 ShapeSize => new Vector2(radius * 2f, radius * 2f);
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
