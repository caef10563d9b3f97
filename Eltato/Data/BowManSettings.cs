/*
 * Holds the tuning for the BowMan enemy: arrow damage, patrol and attack speed bounds, a minimal
 * distance, an attack cooldown, a death wait, and arrow lifetime and speed. Every single-value
 * float carries a Range slider; for example, ArrowSpeed is bounded to 5–25 with a default of 15.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cathedral/BowMan", fileName = "BowMan")]
    public class BowManSettings : EnemyData
    {
        [Header("Arrow Settings")]
        public DamageData ArrowDamageData;

        [VectorSlider(0.5f, 3f)]
        public Vector2 PatrolSpeedRange = new Vector2(1.5f, 2);
        
        [VectorSlider(0.5f, 3f)]
        public Vector2 AttackSpeedRange = new Vector2(1.5f, 2);
        
        [Range(3, 6)]
        public float MinimalDistance = 4;

        [Range(0, 10)]
        public float AttackCooldown = 3;

        [Range(0, 10)]
        public float DeathWaitTime = 3;
        
        [Range(5, 20)]
        public float ArrowLifetime = 10;
        
        [Range(5, 25)]
        public float ArrowSpeed = 15;
    }
}
