/*
 * Copies the Kraken's jump, claw, beam and death tuning into blackboard parameters, many of them
 * as Vector2 ranges. Init takes the settings from the Eltato area and calls SetupVariables before
 * returning them as EnemyData. Alongside these plain copies, the claw and beam hit boxes are given
 * damage data bound to the Kraken's transform.
 */
using Eltato.AI;
using Eltato.BattleSystem;

using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    /// <summary>
    /// Start-up for the Kraken: reads its tuning from the Eltato area settings and writes it into
    /// the behaviour graph variables.
    /// </summary>
    public class KrakenInit : InitEnemy
    {
        /// <summary>
        /// Ranges are copied as whole Vector2 pairs, and nothing here checks the order of their two
        /// components.
        /// </summary>
        public BBParameter<Vector2> WaitTimeBeforeJumpRange;
        public BBParameter<Vector2> IdleJumpVelocityXRange;
        public BBParameter<Vector2> IdleJumpVelocityYRange;
        public BBParameter<Vector2> FollowJumpCooldownRange;
        public BBParameter<Vector2> ClawCooldownRange;
        public BBParameter<Vector2> BeamCooldownRange;
        public BBParameter<float> ClawMaxDistance;
        public BBParameter<float> InitBeamAngle;
        public BBParameter<float> BeamRotationSpeed;
        public BBParameter<float> ExplosionRadius;
        public BBParameter<float> ExplosionSpawnTime;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<HitBox> ClawHitBox;
        public BBParameter<HitBox> BeamHitBox;

        protected override EnemyData Init()
        {
            KrakenSettings settings = GameSettings.Areas.Eltato.Kraken;
            SetupVariables(settings);
            return settings;
        }

        /// <summary>
        /// Because this method is protected rather than private, a derived initialiser can call it
        /// with its own KrakenSettings.
        /// </summary>
        protected void SetupVariables(KrakenSettings settings)
        {
            WaitTimeBeforeJumpRange.value = settings.WaitTimeBeforeJumpRange;
            IdleJumpVelocityXRange.value = settings.IdleJumpVelocityXRange;
            IdleJumpVelocityYRange.value = settings.IdleJumpVelocityYRange;
            // Each hit box keeps its current contents and has damage combined in through HitBox's
            // + operator. Setup binds that damage to the agent's transform.
            ClawHitBox.value += settings.ClawDamageData.Setup(agent.transform);
            BeamHitBox.value += settings.BeamDamageData.Setup(agent.transform);
            FollowJumpCooldownRange.value = settings.FollowJumpCooldownRange;
            ClawCooldownRange.value = settings.ClawCooldownRange;
            BeamCooldownRange.value = settings.BeamCooldownRange;
            ClawMaxDistance.value = settings.ClawMaxDistance;
            InitBeamAngle.value = settings.InitBeamAngle;
            BeamRotationSpeed.value = settings.BeamRotationSpeed;
            ExplosionRadius.value = settings.ExplosionRadius;
            ExplosionSpawnTime.value = settings.ExplosionSpawnTime;
            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
