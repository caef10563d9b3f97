/*
 * Holds the BigMouth enemy's attack damage and cooldown, plus its death explosion area, spawn wait
 * and duration, as a Create-menu asset.
 */
using UnityEngine;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/BigMouth", fileName = "BigMouth")]
    public class BigMouthSettings : EnemyData
    {
        public DamageData AttackDamageData;
        [Range(0, 3)] public float AttackCooldown = 0.1f;

        [Header("Death")]
        [VectorSlider(0.5f, 5)] public Vector2 ExplosionAreaSize = new Vector2(4, 1);
        [Range(0.1f, 0.5f)] public float SpawnExplosionWaitTime = 0.2f;
        [Range(1, 5)] public float DeathDuration = 3;
    }
}
