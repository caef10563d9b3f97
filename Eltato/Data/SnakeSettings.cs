/*
 * Tuning for the temple snake: damage for its attack, a cooldown between attacks and a wait time
 * after death.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Temple/Snake",
        fileName = "Snake")]
    public class SnakeSettings : EnemyData
    {
        public BattleSystem.DamageData AttackDamageData;
        [Range(0f, 5f)]
        public float AttackCooldown = 2.5f;
        [Range(0f, 6f)]
        public float DeathWaitTime = 3f;
    }
}
