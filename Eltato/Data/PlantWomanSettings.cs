/*
 * Plant woman tuning asset with root and spit damage, root attack delays and cooldown, spit attack
 * cooldown, distance and seed values, and a death wait.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/PlantWoman", fileName = "PlantWoman")]
    public class PlantWomanSettings : EnemyData
    {
        public DamageData RootDamage;
        public DamageData SpitDamage;

        [Header("Root Attack")]
        [Range(0.5f, 2f)] public float RootParticlesPreDelay = 1f;
        [Range(0.1f, 6f)] public float RootAttackCooldown = 3f;
        [Range(0f, 2f)] public float DelayBeginRootAttack = .5f;
        [Range(0f, 2f)] public float DelayBetweenRoots = .5f;

        [Header("Spit Attack")]
        [Range(1f, 6f)] public float SpitAttackCooldown = 2f;
        [Range(2f, 6f)] public float SpitAttackDistance = 3.5f;
        [Range(2.0f, 9f)] public float SpitSeedX = 6f;
        /// <summary>
        /// This pair has no inspector limit; the default keeps x at 1 below y at 5, while SpitSeedX
        /// is held to 2 to 9.
        /// </summary>
        public Vector2 SpitSeedYLimit = new Vector2(1f, 5f);

        [Header("Death")]
        [Range(0f, 6f)] public float DeathWaitTime = 3f;
    }
}
