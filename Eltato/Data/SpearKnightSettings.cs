/*
 * Spear knight tuning asset: attack damage, a patrol speed pair, separate horizontal and vertical
 * cooldowns, an idle time, a death wait and a step range.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/SpearKnight", fileName = "SpearKnight")]
    public class SpearKnightSettings : EnemyData {
        public DamageData AttackDamageData;

        [VectorSlider (.5f, 2f)]
        public Vector2 PatrolSpeedRange = new Vector2 (.5f, 1.5f);

        [Range (0.1f, 5f)]
        public float HorCooldown = 2f;

        [Range (0.1f, 5f)]
        public float VerCooldown = 2f;

        [Range (1, 5f)]
        public float IdleTime = 2f;

        [Range (1, 6f)]
        public float DeathWaitTime = 3;

        [Header ("Walk Steps")]
        [Range (1, 5)]
        public int MinSteps = 1;

        [Range (1, 5)]
        public int MaxSteps = 3;
    }
}
