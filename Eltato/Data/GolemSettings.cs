/*
 * Golem boss tuning asset with five damage entries and paired stage A and stage B values for idle
 * time, speed, stone count and attack chances. These are followed by timing and motion values for
 * stones, punch, flamethrower, stakes, mouth beam, death and a colour lerp.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/Forest/Golem", fileName = "Golem")]
    public class GolemSettings : EnemyData
    {
        /// <summary>
        /// The angle is bounded 0 to 360 and has no initializer, so new assets start at 0.
        /// </summary>
        [Range(0f, 360f)] public float StonesAngleReference;
        public DamageData StonesDamage;
        public DamageData PunchDamage;
        public DamageData FlamesDamage;
        /// <summary>
        /// Chance fields in this class use a 0 to 100 scale. This one has no initializer and starts
        /// at 0, while SkipBeamChanceStageA defaults to 30.
        /// </summary>
        [Range(0f, 100f)] public float SkipBeamChanceStageB;

        public DamageData StakeDamage;
        public DamageData MouthBeamDamage;

        /// <summary>
        /// The range is 0 to 100 with a default of 30, matching the percentage in its name.
        /// </summary>
        [Range(0f, 100f)] public float HealthPercentageSecondStage = 30f;

        public float IdleTimeStageA = 4f;
        public float IdleTimeStageB = 3f;
        public float MoveSpeedStageA = 2.5f;
        public float MoveSpeedStageB = 3.25f;

        [Header("Stones")]
        [Range(1, 5)] public int StonesCountStageA = 2;
        [Range(1, 5)] public int StonesCountStageB = 3;
        public float StonesLapDuration = 5f;
        public float StonesRadiusDistance = 1.5f;
        public float StonesScreamingTime = 1.5f;

        [Header("Punch")]
        [Range(0f, 100f)] public float PunchChanceStageA = 30f;
        [Range(0f, 100f)] public float PunchChanceStageB = 30f;
        public float PunchDelayToAttack = 3f;
        public float PunchBackwardSpeed = 5f;
        public float PunchBackwardDistance = 1f;
        public float PunchDelayBeforeAttack = 1f;
        public float PunchForwardSpeed = 12f;
        public float PunchDelayAfterAttack = 1f;
        public float PunchDelayToMove = 3f;

        [Header("Flamethrower")]
        [Range(0f, 100f)] public float FlamethrowerChanceStageA = 30f;
        [Range(0f, 100f)] public float FlamethrowerChanceStageB = 30f;
        public int FireballCount = 6;
        public float FlamethrowerOpeningAngle = 70f;
        public float FireballSpawnFrequency = 2f;
        public float FireballSpeed = 5f;

        [Header("Stake")]
        [Range(0f, 100f)] public float StakeChanceStageA = 30f;
        [Range(0f, 100f)] public float StakeChanceStageB = 30f;
        [Range(0f, 100f)] public float SkipBeamChanceStageA = 30f;
        public float StakesDuration = 12f;
        public float StakesHorizontalSpeed = 4f;
        public float StakesDistanceToAttack = .5f;
        public float StakesDescentSpeed = 7f;
        public float StakesAscentSpeed = 4f;
        public float StakesCooldown = 3f;

        [Header("Mouth Beam")]
        [Range(0f, 100f)] public float MouthBeamChanceStageA = 10f;
        [Range(0f, 100f)] public float MouthBeamChanceStageB = 10f;
        public float MouthBeamDescentSpeed = 10f;
        public float MouthBeamDelayBeforeAttack = 1f;
        public float MouthBeamDuration = 1f;
        public float MouthBeamDelayAfterAttack = 1f;

        [Header("Death")]
        public float DeathGravity = .1f;
        public Vector2 DeathExplosionArea = new Vector2(1.5f, 1.5f);
        public float DeathFrequencyExplosion = .2f;
        public float DeathDuration = 4f;

        [Header("Mouth Beam")]
        public Color SecondStageColorLerp = Color.cyan;
        [Range(0.01f, 2f)] public float ColorLerpFrequency = .2f;

        [Space]
        public TrailData TrailData = new TrailData(0.02f, .1f, 1f);
    }
}
