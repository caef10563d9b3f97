/*
 * Holds the tuning for the Black Virtue boss: seven damage payloads, a second-stage health
 * threshold, and general idle, speed and death values. It also groups settings for dodge, punch,
 * strong dash, drain, kick, feather shoot, feather storm and shock wave, plus a trail and a
 * second-stage color. Punch, strong dash, feather shoot and feather storm keep separate StageA and
 * StageB fields. Dodge, drain and kick each have one set shared by both stages. Shock wave has
 * speed and spawn frequency but no chance field.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cathedral/Black Virtue", fileName = "Black Virtue")]
    public class BlackVirtueSettings : EnemyData
    {
        public DamageData PunchDamage;
        public DamageData StrongDashDamage;
        public DamageData DrainDamage;
        public DamageData KickDamage;
        public DamageData FeathersShootDamage;
        public DamageData FeathersStormDamage;
        public DamageData ShockWaveDamage;
        [Range(0, 100)]
        public float HealthPercentageSecondStage = 25f;
        public Vector2 AverageDistance = new Vector2(3, 5f);

        [Header("General")]
        public float IdleTimeStageA = 2;
        public float IdleTimeStageB = 1f;
        public float MoveSpeedStageA = 5;
        public float MoveSpeedStageB = 5;
        public float DeathGravity = 0.5f;
        /// <summary>
        /// The default pairs a negative x with a positive y, and DeathGravity defaults to 0.5.
        /// </summary>
        public Vector2 DeathVelocity = new Vector2(-3f, 3f);

        [Header("Dodge")]
        [Range(0, 100)]
        public float DodgeChance = 20f;
        public float DodgeMinDistanceFromPlayer = 4;
        public float DodgeTime = 0.5f;
        public float DodgeSpeed = 7f;
        public float DelayAfterDodge = 1f;

        [Header("Punch")]
        [Range(0, 100)]
        public float PunchChanceStageA = 50f;
        [Range(0, 100)]
        public float PunchChanceStageB = 50f;
        
        [Header("Strong Dash")]
        [Range(0, 100)]
        public float StrongDashChanceStageA = 35f;
        /// <summary>
        /// Stage B defaults to three strong dashes against one in stage A, at the same 35 chance.
        /// Both stages share StrongDashSpeed.
        /// </summary>
        public int StrongDashCountStageA = 1;
        [Range(0, 100)]
        public float StrongDashChanceStageB = 35f;
        public int StrongDashCountStageB = 3;
        [Space]
        public float StrongDashSpeed = 20f;

        [Header("Drain")]
        [Range(0, 100)]
        public float DrainChance = 20f;
        public float DrainRadius = 10f;
        public float DrainDelay = 0.5f;
        public float DrainDuration = 3f;

        [Header("Kick")]
        [Range(0, 100)]
        public float KickChance = 20f;
        public float KickUpSpeed = 10f;
        public float KickYDistance = 4f;
        [Range(0, 360)]
        public float KickAngle = 315f;
        public float KickDownSpeed = 10f;
        public float KickLandingTime = 0.5f;
        public int KickCount = 3;
        
        [Header("Feathers Shoot")]
        [Range(0, 100)]
        public float FeatherShootChanceStageA = 40f;
        /// <summary>
        /// Stage A and stage B feather shoots differ by default only in count, 1 against 3.
        /// Spacing, maximum rotation, speed and finishing delay below are shared by both stages.
        /// </summary>
        public int FeatherShootCountStageA = 1;
        public float FeatherShootPreparationStageA = 1F;
        [Space] 
        [Range(0, 100)]
        public float FeathersShootChanceStageB = 40f;
        public int FeathersShootCountStageB = 3;
        public float FeatherShootPreparationStageB = 1F;
        [Space]
        public float FeatherShootSpacing = 0.3f;
        [Range(0, 180)]
        public float FeatherShootMaxRotation = 60;
        public float FeatherShootSpeed = 20f;
        public float FeatherShootFinishingDelay = 1.5f;
        
        [Header("Feathers Storm")]
        [Range(0, 100)]
        public float FeatherStormChanceStageA = 35f;
        [Range(0, 100)]
        public float FeatherStormChanceStageB = 35f;
        public float FlyingSpeed = 10f;
        public float FeatherStormPreparation = 10f;
        [Range(0, 360)]
        public float FeatherStormOpeningAngle = 70f;
        public float FeatherStormDistance = 10f;
        public int FeatherStormCount = 7;
        public float FeatherStormSpeed = 10f;
        public float FeatherStormAttackDelay = 0.5f;
        public float FlyingToGroundSpeed = 10f;
        public float FeatherStormLandingTime = 1f;

        [Header("Shock Wave")]
        public float ShockWaveSpeed = 3f;
        [Range(0, 0.5f)] 
        public float ShockSpawnFrequency = 0.1f;
        
        [Header("Effects")]
        public TrailData TrailData = new TrailData(0.02f, 0.1f, 1f);

        [Header("Color Lerp")]
        public Color SecondStageColorLerp = Color.red;
        /// <summary>
        /// The slider's lower bound of 0.01 keeps the Inspector from setting a zero duration.
        /// </summary>
        [Range(0.01f, 2f)]
        public float ColorLerpDuration = 0.2f;
    }
}
