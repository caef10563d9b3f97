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

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => null;
    }
}
