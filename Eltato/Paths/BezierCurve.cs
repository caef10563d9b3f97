using System;
using UnityEngine;

namespace Eltato.Paths
{
    /// <summary>
    /// A cubic Bezier curve: from its start point, pulled toward the two handles, to its end point.
    /// </summary>
    [Serializable]
    public class BezierCurve
    {
        [SerializeField] private Vector3 startPoint;
        [SerializeField] private Vector3 startHandle;
        [SerializeField] private Vector3 endHandle;
        [SerializeField] private Vector3 endPoint;

        /// <summary>
        /// The point at t along the curve (0 the start, 1 the end), in the path reference's local
        /// space.
        /// </summary>
        public Vector3 GetTransitionPoint(float t)
        {
            float u = 1f - t;
            return u * u * u * startPoint + 3f * u * u * t * startHandle + 3f * u * t * t * endHandle + t * t * t * endPoint;
        }
    }
}
