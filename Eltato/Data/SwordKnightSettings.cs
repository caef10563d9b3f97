/*
 * Sword knight tuning asset for the cathedral with two attacks, close and magic, each with its own
 * damage. The remaining fields cover patrol and alert movement, close range and cooldown, the
 * magic projectile's lifetime, speed, cooldown and minimum distance, and a death wait.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data {
    [CreateAssetMenu (menuName = "Scriptable Objects/Settings Areas/Cathedral/SwordKnight", fileName = "SwordKnight")]
    public class SwordKnightSettings : EnemyData {
        [Header ("Close Attack")]
        public DamageData CloseAttackDamageData;

        [Header ("Magic Attack")]
        public DamageData MagicDamageData;

        [VectorSlider (0.5f, 2.5f)]
        public Vector2 PatrolSpeedRange = new Vector2 (1, 1.5f);

        [Header ("Alert State")]
        [VectorSlider (0.5f, 2.5f)]
        public Vector2 AlertSpeedRange = new Vector2 (1, 1.5f);

        [Range (0.5f, 4f)]
        public float AlertMoveTime = 2;

        [Range (0.5f, 4f)]
        public float AlertIdleTime = 2;

        [Range (1, 3f)]
        public float CloseAttackDistance = 2;

        [Range (0.1f, 6f)]
        public float CloseAttackCooldown = 3;

        [Range (3, 10f)]
        public float MagicAttackLifetime = 5;

        [Range (3, 10f)]
        public float MagicAttackSpeed = 6;

        [Range (0.1f, 10f)]
        public float MagicAttackCooldown = 7;

        [Range (1, 10)]
        public float MagicAttackMinDistance = 5;

        [Header ("Death")]
        [Range (1, 5f)]
        public float DeathWaitTime = 3;
    }
}
