using System;
using System.Collections.Generic;

namespace Eltato.Paths
{
    /// <summary>
    /// The curves of one path, followed in order.
    /// </summary>
    [Serializable]
    public class PathPack
    {
        public List<BezierCurve> curves = new List<BezierCurve>();
    }
}
