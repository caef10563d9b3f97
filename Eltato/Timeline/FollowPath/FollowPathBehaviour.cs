/*
 * Holds one timeline clip's path settings: an exposed reference to a path object, plus a flag that
 * turns the moved body toward its heading. ResolveAll must run before playback so that the mixer
 * can read the curves and the path's transform.
 */
using Eltato.Paths;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.FollowPath
{
    [Serializable]
    public class FollowPathBehaviour : PlayableBehaviour
    {
        public bool RotateZ =>rotateZ;

        public List<BezierCurve> Curves { get; private set; }
        public bool HasPath { get; private set; }
        public Transform ReferenceBody { get; private set; }

        [SerializeField] ExposedReference<PathReference> pathReference;
        [SerializeField] bool rotateZ;

        /// <summary>
        /// Resolve all ExposedReferences
        /// </summary>
        public void ResolveAll(IExposedPropertyTable resolver)
        {
            PathReference pathRes = pathReference.Resolve(resolver);
            // When the reference does not resolve, HasPath becomes false and Curves and
            // ReferenceBody keep whatever they held before, so readers check HasPath first.
            HasPath = pathRes != null;
            if (!HasPath)
                return;
            Curves = pathRes.PathPack.curves;
            ReferenceBody = pathRes.transform;
        }
    }
}
