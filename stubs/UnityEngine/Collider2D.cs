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
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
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
