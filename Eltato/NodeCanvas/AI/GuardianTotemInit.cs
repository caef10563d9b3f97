/*
 * Sets up a Temple area enemy from its settings. It copies patrol and combat speeds, movement
 * timings, knockback, the beam and orb attack values and the explosion values into blackboard
 * parameters, and merges the beam damage into the beam hit box. Init runs this before returning
 * the settings, which InitEnemy then hands to the agent.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class GuardianTotemInit : InitEnemy
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<Vector2> CombatSpeedRange;
        public BBParameter<float> IdleTime;
        public BBParameter<float> MoveToPlayerTime;
        public BBParameter<float> MoveAwayTime;
        public BBParameter<float> GoBackInsideTime;
        public BBParameter<float> AttackKnockbackDistance;
        public BBParameter<float> AttackKnockbackTime;
        public BBParameter<float> PlayerMinDistance;
        public BBParameter<float> BeamPercentage;
        public BBParameter<float> OrbPercentage;
        public BBParameter<float> BeamCastTime;
        public BBParameter<float> BeamCooldownTime;
        public BBParameter<float> BeamDuration;
        public BBParameter<DamageData> OrbDamage;
        public BBParameter<float> OrbCastTime;
        public BBParameter<float> OrbCooldownTime;
        public BBParameter<float> OrbVelocity;
        public BBParameter<float> ExplosionRadius;
        public BBParameter<float> SpawnExplosionWaitTime;
        public BBParameter<HitBox> BeamHitBox;

        protected override EnemyData Init()
        {
            // The Temple entry read here is named Hakkug; SetupVariables takes it as a
            // GuardianTotemSettings.
            var settings = GameSettings.Areas.Temple.Hakkug;

            SetupVariables(settings);

            return settings;
        }
        
        private void SetupVariables(GuardianTotemSettings settings)
        {
            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            CombatSpeedRange.value = settings.CombatSpeedRange;
            IdleTime.value = settings.IdleTime;
            MoveToPlayerTime.value = settings.MoveToPlayerTime;
            MoveAwayTime.value = settings.MoveAwayTime;
            GoBackInsideTime.value = settings.GoBackInsideTime;
            AttackKnockbackDistance.value = settings.AttackKnockbackDistance;
            AttackKnockbackTime.value = settings.AttackKnockbackTime;
            PlayerMinDistance.value = settings.PlayerMinDistance;
            BeamPercentage.value = settings.BeamPercentage;
            OrbPercentage.value = settings.OrbPercentage;
            // The beam's damage reaches the graph only through the hit box: Setup receives the
            // agent's transform, and its result is added to the HitBox already held in the
            // parameter.
            BeamHitBox.value += settings.BeamDamage.Setup(agent.transform);
            BeamCastTime.value = settings.BeamCastTime;
            BeamCooldownTime.value = settings.BeamCooldownTime;
            BeamDuration.value = settings.BeamDuration;
            // Orb damage is stored straight from the settings without a Setup call, so the
            // DamageData the graph reads for orbs has not been given this agent's transform here.
            OrbDamage.value = settings.OrbDamage;
            OrbCastTime.value = settings.OrbCastTime;
            OrbCooldownTime.value = settings.OrbCooldownTime;
            OrbVelocity.value = settings.OrbVelocity;
            ExplosionRadius.value = settings.ExplosionRadius;
            SpawnExplosionWaitTime.value = settings.SpawnExplosionWaitTime;
        }
    }
}
