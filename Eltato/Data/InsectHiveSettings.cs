/*
 * Insect hive tuning asset with an enemy vision value from 2 to 8, a maximum enemy count from 1 to
 * 10, and a spawn cooldown.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/InsectHive", fileName = "InsectHive")]
    public class InsectHiveSettings : EnemyData
    {
        [Range(2, 8)] public float EnemyVision = 4f;
        [Range(1, 10)] public int MaxEnemiesAmount = 3;
        [Range(.1f, 6f)] public float SpawnCooldown = 2f;
    }
}
