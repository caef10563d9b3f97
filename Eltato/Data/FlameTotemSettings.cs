/*
 * Flame totem tuning asset holding attack damage, a gravity value from 0 to 10 and an attack
 * cooldown from 0 to 20.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/FlameTotem", fileName = "FlameTotem")]
    public class FlameTotemSettings : EnemyData
    {
        public DamageData AttackDamage;
        [Range(0f, 10f)] public float Gravity = 1f;

        [Header("Atk Settings")]
        [Range(0f, 20f)] public float AttackCooldown = 3f;
    }
}
