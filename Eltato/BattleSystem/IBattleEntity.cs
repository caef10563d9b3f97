/*
 * Anything that takes part in a fight: its pivot (where it stands) and its center (where it is
 * aimed at and where hit effects appear).
 */
using UnityEngine;

namespace Eltato.BattleSystem
{
    public interface IBattleEntity
    {
        Transform Pivot { get; }
        Transform Center { get; }
    }
}
