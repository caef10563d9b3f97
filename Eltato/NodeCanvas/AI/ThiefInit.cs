/*
 * Copies the City thief settings into blackboard parameters and returns them as EnemyData. These
 * cover patrol, projectile, attack cooldown, jump and death jump ranges, and despawn time. Apart
 * from projectile damage, each value is assigned without change.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class ThiefInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<DamageData> projectileDamage;
        public BBParameter<Vector2> projectileSpeedRange;
        public BBParameter<Vector2> attackCooldownRange;
        public BBParameter<float> projectileDespawnTime;
        public BBParameter<Vector2> waitTimeBeforeJumpRange;
        public BBParameter<Vector2> jumpVelocityXRange;
        public BBParameter<Vector2> jumpVelocityYRange;
        public BBParameter<Vector2> deathJumpVelocityXRange;
        public BBParameter<Vector2> deathJumpVelocityYRange;
        public BBParameter<float> timeBeforeDespawn;
        public BBParameter<TrailData> trailData;

        protected override EnemyData Init()
        {
            ThiefSettings settings = GameSettings.Areas.City.Thief;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(ThiefSettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            // Projectile damage is the value Setup returns for this agent's transform.
            projectileDamage.value = settings.ProjectileDamage.Setup(agent.transform);
            projectileSpeedRange.value = settings.ProjectileSpeedRange;
            attackCooldownRange.value = settings.AttackCooldownRange;
            projectileDespawnTime.value = settings.ProjectileDespawnTime;
            // The ranges below are Vector2 values passed through unchanged from settings.
            waitTimeBeforeJumpRange.value = settings.WaitTimeBeforeJumpRange;
            jumpVelocityXRange.value = settings.JumpVelocityXRange;
            jumpVelocityYRange.value = settings.JumpVelocityYRange;
            deathJumpVelocityXRange.value = settings.DeathJumpVelocityXRange;
            deathJumpVelocityYRange.value = settings.DeathJumpVelocityYRange;
            timeBeforeDespawn.value = settings.TimeBeforeDespawn;
            // Only the TrailData itself is stored; no TrailGenerator is initialised in this class.
            trailData.value = settings.TrailData;
        }
    }
}
