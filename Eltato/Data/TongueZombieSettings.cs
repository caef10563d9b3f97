/*
 * Tongue zombie tuning asset with attack damage, a patrol speed pair defaulting to 0.5 and 1, a
 * grunt wait from 3 to 10 and an attack cooldown.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/TongueZombie", fileName = "TongueZombie")]
    public class TongueZombieSettings : EnemyData
    {
        public DamageData AttackDamage;

        [Header("General Settings")]
        public Vector2 PatrolSpeedRange = new Vector2(0.5f, 1f);
        [Range(3f, 10f)] public float GruntWaitTime = 4f;

        [Header("Attack")]
        [Range(0.1f, 6f)] public float AttackCooldown = 3f;
    }
}
