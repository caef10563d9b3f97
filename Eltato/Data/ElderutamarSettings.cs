/*
 * Holds tuning values for the Elderutamar enemy: six damage entries, idle and death timing, attack
 * chances, speeds and delays for the slap, punch, death beam, lightning bolt and snap attacks, and
 * the orb spawning values. It is a Create-menu asset, and its field initializers only seed new
 * instances.
 */
using UnityEngine;
using Eltato.Effects;
using Eltato.BattleSystem;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Eltato/Elderutamar", fileName = "Elderutamar")]
    public class ElderutamarSettings : EnemyData
    {
        /// <summary>
        /// This one declaration makes six separate public DamageData fields, and each is serialized
        /// on its own.
        /// </summary>
        public DamageData DefaultHandDamage, SlapDamage, PunchDamage,
                            ShockWaveDamage, DeathBeamDamage, LightningBoltDamage;
        public float IdleTime = 2;
        [Range(0, 10)] public float DeathWaitTime = 1;

        [Header("Chances")]
        [Range(0, 100)] public float SlapChance = 30;
        [Range(0, 100)] public float PunchChance = 20;
        [Range(0, 100)] public float DeathBeamChance = 20;
        [Range(0, 100)] public float LightningBoltChance = 20;
        [Range(0, 100)] public float SnapChance = 10;

        [Header("Slap")]
        public float SlapMoveSpeed = 5;
        public float SlapAttackSpeed = 10;
        public float SlapPreparationTime = 0.5f;
        public TrailData TrailData = new TrailData(0.1f, 0.5f, 1);

        [Header("Punch")]
        public float PunchUpSpeed = 2;
        public float PunchPreparation = 0.5f;
        public float PunchDownSpeed = 12;
        public float PunchMoveSpeed = 5;
        public float ShockWaveSpeed = 3;
        [Range(0, 0.5f)] public float ShockSpawnFrequency = 0.1f;
        public float PunchDelayOnGround = 1;

        [Header("Death Beam")]
        public float DeathBeamSpeed = 70;
        public float DeathBeamPreparation = 2;
        public float DeathBeamRotation = 360;
        public float DeathBeamDelayAfterAttack = 1;

        [Header("Lightning Bolt")]
        public float LightningMoveSpeed = 3;
        public float LightningPreparation = 1;
        public float LightningAttackSpeed = 5;
        public float LightningStopDelay = 1;
        public float HandRotationSpeed = 100;
        public float HandRotationDegrees = 70;

        [Header("Snap")]
        public float SnapDuration = 3;
        public float SnapRadius = 3;

        [Header("Orbs")]
        [VectorSlider(0.001f, 1)]
        public Vector2 OrbManaPercentAmount = new Vector2(0.05f, 0.1f);
        [Range(0.01f, 0.5f)] public float SpawnOrbsTime = 0.1f;
        [Range(1, 9)] public float OrbSpeed = 4;
        public float OrbRotationSpeed = 450;
        [Range(0.01f, 2)] public float OrbDisappearDistance = 1;
    }

}
