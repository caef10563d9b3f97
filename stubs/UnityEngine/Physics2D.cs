// Stand-in for Unity's UnityEngine API, written for this project: physics queries find nothing, as
// physics is not simulated; contacts come from EngineLoop.DeliverTrigger/DeliverCollision.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>A ray's hit; with physics not simulated a ray hits nothing, which reads as false.</summary>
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
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static float defaultContactOffset { get; set; } = 0.01f;

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => null;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => default;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
    }
}
