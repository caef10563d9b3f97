using System;

namespace Eltato.Shared.NodeCanvas
{
    /// <summary>
    /// The directions an interaction accepts; any combination.
    /// </summary>
    [Flags]
    public enum DirectionFilter
    {
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8
    }
}
