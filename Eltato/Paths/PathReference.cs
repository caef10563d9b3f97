using UnityEngine;

namespace Eltato.Paths
{
    /// <summary>
    /// Places a pack of curves in the scene: the curves are in this object's local space.
    /// </summary>
    public class PathReference : MonoBehaviour
    {
        [SerializeField] private PathPack pathPack = new PathPack();

        public PathPack PathPack => pathPack;
    }
}
