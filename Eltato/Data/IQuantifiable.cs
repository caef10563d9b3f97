/*
 * Implementers expose one read-only Vector2Int named Limit.
 */
using UnityEngine;

namespace Eltato.Data
{
    public interface IQuantifiable
    {
        Vector2Int Limit { get;}
    }
}
