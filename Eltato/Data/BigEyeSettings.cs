/*
 * Big eye tuning asset grouped under attack, movement and death headers. It holds hand attack
 * damage, sleep cooldown, movement area values and death fall and explosion settings, none with
 * inspector limits.
 */
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/BigEye", fileName = "BigEye")]
    public class BigEyeSettings : EnemyData
    {
        [Header("Attack")]
        public DamageData HandAttackDamageData;
        public float SleepCooldown = 2f;
        public float DeathDownfallSpeed = 1f;
        public float TentacleRotationSpeed = 20f;

        [Header("Movement")]
        public float MoveSpeed = 3f;
        /// <summary>
        /// The default (4, 1) is wider than it is tall; the offset default lifts only y, by 2.25.
        /// </summary>
        public Vector2 RandomMovementRange = new Vector2(4f, 1f);
        public Vector2 RandomMovementOffset = new Vector2(0f, 2.25f);

        [Header("Death")]
        public float DeathGravityScale = .4f;
        public float DeathDistanceToDisappear = 40f;
        public float SpawnExplosionWaitTime = .2f;
        public float ExplosionRadius = 1f;
    }
}
