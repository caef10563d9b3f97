/*
 * Old lady tuning asset: fire damage, a patrol speed pair, how long each fire lasts, the wait
 * between fire spawns (zero allowed) and a death wait.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/OldLady", fileName = "OldLady")]
    public class OldLadySettings : EnemyData {
        public DamageData FireDamageData;

        [VectorSlider (.5f, 3f)]
        public Vector2 PatrolSpeedRange = new Vector2 (1.5f, 2);

        [Range (0.5f, 5f)]
        public float FireLifetime = 3;

        [Range (0f, 1f)]
        public float SpawnFireWaitTime = 0.1f;

        [Range (0f, 7f)]
        public float DeathWaitTime = 3;
    }
}
