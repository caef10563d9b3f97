// Stand-in for Unity's UnityEngine API, written for this project: 2D colliders hold their values;
// physics is not simulated, so contacts come from EngineLoop.DeliverTrigger/DeliverCollision.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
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
