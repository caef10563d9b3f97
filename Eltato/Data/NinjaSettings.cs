/*
 * Holds the Ninja enemy's dagger damage, a material, patrol, chase and dash values, dagger attack
 * distances, dodge chances and jump, and trail timing as a Create-menu asset.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/Ninja", fileName = "Ninja")]
    public class NinjaSettings : EnemyData
    {
        public DamageData DaggerAttackDamage;
        public Material Material;

        public float PatrolTimeToTurn = 2.5f;

        public Vector2 PatrolSpeedRange = new Vector2(2, 2.8f);
        public float DelayToDeathParticle = 1f;

        [Header("Combat")]
        public float IdleTime = 1;

        public float ChaseDistance = 5;
        public float DashSpeed = 6;
        public float DashDuration = 0.25f;

        [Header("Dagger Attack")]
        public float MaxAttackDuration = 2;
        /// <summary>
        /// By default, DistanceToStartAttack at 3 is well beyond DistanceToExecuteAttack at 0.65.
        /// </summary>
        public float DistanceToStartAttack = 3;
        public float DistanceToExecuteAttack = 0.65f;

        [Header("Dodge")]
        [Range(0f, 100f)]
        public float DodgeChance = 50f;
        [Range(0f, 100f)]
        public float DodgeChangeAfterAttack = 50f;
        public float DodgeMinTargetDistance = 2;
        /// <summary>
        /// Unlike the other distances here, the default dodge jump distance is negative, -2.
        /// </summary>
        public float DodgeJumpDistance = -2;
        public float DodgeJumpDuration = 0.2f;

        [Header("VFX")]
        public TrailData TrailData = new(0.01f, 0.1f, 1);
        [Range(0f, 0.5f)] public float TrailFrequency = 0.01f;
        [Range(0, 2)] public float TrailDuration = 0.1f;
    }

}
