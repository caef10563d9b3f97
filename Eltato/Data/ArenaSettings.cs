/*
 * Asset of arena challenge values: the enemy wave list, an entry price, gold and silver time
 * thresholds (defaults 120 and 180), a cage delay and item spacing.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/FloatLands/Arena", fileName = "Arena")]
    public class ArenaSettings : ScriptableObject
    {
        public ArenaWave[] EnemyWave;
        public int ArenaPrice = 100;
        public float GoldTime = 120f;
        public float SilverTime = 180f;
        [Space] public float CageDelay = 2f;
        public float ItemSpacing = 1f;
    }
}
