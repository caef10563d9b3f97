// Stand-in for Unity's UnityEngine API, written for this project: a 2D rigidbody holds its values;
// physics is not simulated, so velocity does not move the object by itself.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        public float rotation { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public float mass { get; set; } = 1f;
        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>The body's place is its object's.</summary>
        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void SetRotation(float angle) => rotation = angle;
    }

    public class PhysicsMaterial2D : Object { }

    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }
}
