/*
 * Holds the tuning values for the Amon boss: a damage payload per attack, a second-stage
 * threshold, timings and distances for each stage, and per-attack chance, speed and count values.
 * It derives from EnemyData and has no logic of its own. All values are public fields that the
 * Inspector edits and other code reads directly. CreateAssetMenu adds a create entry under the
 * Cathedral settings path, so each tuning is stored in its own asset named Amon by default.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Cathedral/Amon", fileName = "Amon")]
    public class AmonSettings : EnemyData
    {
        public DamageData OrbDamage;
        public DamageData OpenScratchDamage;
        public DamageData CloseScratchDamage;
        public float ThornSpeed;
        public DamageData ThornDamage;
        public DamageData ImpactLandingDamage;
        public DamageData RayDamage;
        public DamageData ExplosivePunchDamage;
        [Range(0, 100)]
        public float HealthPercentageSecondStage = 80;
        public float Gravity = 7f;
        
        [Header("First Stage")]
        public float IdleTimeStageA = 2;
        public float TeleportTargetDistance = 5f;
        public float PushingOrbTime = 1.5f;
        public float OrbWaitingTime = 1.5f;
        public float OrbSpeed = 1.5f;
        public float FalseOrbDuration = 1.5f;
        public float TeleportDelay = 1;

        [Header("Second Stage")]
        public float ChangeStageTime = 2;
        public float IdleTimeStageB = 1f;
        public Vector2 AverageDistance = new Vector2(1f, 5f);
        public Vector2 BackJumpDistance = new Vector2(1, 0f);
        [Range(0, 2)] 
        public float BackJumpDuration = 0.2f;

        [Header("Scratch")]
        [Range(0, 100)]
        public float ScratchChance = 40f;
        [Range(0, 100)]
        public float ScratchComboChance = 50f;
        public float ScratchDistanceToAttack = 1.25f;
        public float DashSpeed = 20f;

        [Header("Thorn Rain")]
        [Range(0, 100)]
        public float ThornRainChance = 20f;
        public float ThornRainJumpGravity = 4;
        public float ThornRainJumpVelocity = 4f;
        public float ThornRainPreparation = 1.5f;
        public float ThornRainDuration = 4f;
        [Range(0, 360)]
        public float ThornRainOpeningAngle = 50f;
        [Range(0, 360)]
        public float ThornRainAngleDirection = -45f;
        [Range(0f, 1f)]
        public float ThornFrequency = 0.02f;
        
        [Header("Ray")]
        [Range(0, 100)]
        public float RayChance = 20f;
        public float RayPreparation = 2;
        public float RayDuration = 3;

        [Header("Explosive Punch")]
        [Range(0, 100)]
        public float ExplosivePunchChance = 20f;
        public float ExplosivePunchPreparation = 20f;
        public float ExplosivePunchDistance = 1;
        /// <summary>
        /// This is an int with no Range attribute, so the Inspector accepts zero or negative
        /// counts.
        /// </summary>
        public int ExplosionsCount = 4;
        public float ExplosionsSpacing = 1f;
        [Range(0, 2)]
        public float ExplosionsDelay = 0.02f;
        public float ExplosionsDuration = 20;
        
        [Header("Death")]
        public float DeathWaitTime = 3f;
    }
}
