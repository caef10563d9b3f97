/*
 * Magic totem tuning asset holding attack damage, gravity, attack cooldown and AttackkVelocity,
 * each float held to 0 to 10 or 0 to 20 in the inspector.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/MagicTotem", fileName = "MagicTotem")]
    public class MagicTotemSettings : EnemyData
    {
        public DamageData AttackDamage;
        [Range(0f, 10f)] public float Gravity = 1f;

        [Header("Atk Settings")]
        [Range(0f, 20f)] public float AttackCooldown = 3f;
        [Range(0f, 20f)] public float AttackkVelocity = 3f;
    }
}
