/*
 * Base component for room grid nodes, holding the integer offset that Room assigns.
 */
using UnityEngine;

namespace Eltato.Level
{
    public abstract class NodeMap : MonoBehaviour
    {
        public Vector2Int Offset { get; set; }
    }
}
