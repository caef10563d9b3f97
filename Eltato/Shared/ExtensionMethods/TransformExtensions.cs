using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Scales the transform to the new scale about the pivot, which stays in place: a point at
        /// (2, 0) scaled from 1 to 2 about (1, 0) moves to (3, 0).
        /// </summary>
        public static void ScaleAround(this Transform transform, Vector3 pivot, Vector3 newScale)
        {
            Vector3 oldScale = transform.localScale;
            Vector3 offset = transform.position - pivot;
            transform.localScale = newScale;
            transform.position = pivot + new Vector3(
                offset.x * newScale.x / oldScale.x,
                offset.y * newScale.y / oldScale.y,
                offset.z * newScale.z / oldScale.z);
        }
    }
}
