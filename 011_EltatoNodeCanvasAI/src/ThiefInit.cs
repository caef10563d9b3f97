using Eltato.Data;
using Eltato.NodeCanvas.AI;

namespace Eltato.NodeCanvas.AI
{
    /// <summary>
    /// Thief tuning for the City area: projectile attack, jumps and a death jump.
    /// </summary>
    public class ThiefInit : InitEnemy
    {
        protected override EnemyData Init()
        {
            ThiefSettings settings = GameSettings.Areas.City.Thief;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(ThiefSettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            projectileDamage.value = settings.ProjectileDamage.Setup(agent.transform);
            projectileSpeedRange.value = settings.ProjectileSpeedRange;
            attackCooldownRange.value = settings.AttackCooldownRange;
            projectileDespawnTime.value = settings.ProjectileDespawnTime;
            waitTimeBeforeJumpRange.value = settings.WaitTimeBeforeJumpRange;
            jumpVelocityXRange.value = settings.JumpVelocityXRange;
            jumpVelocityYRange.value = settings.JumpVelocityYRange;
            deathJumpVelocityXRange.value = settings.DeathJumpVelocityXRange;
            deathJumpVelocityYRange.value = settings.DeathJumpVelocityYRange;
            timeBeforeDespawn.value = settings.TimeBeforeDespawn;
            // Trail data is stored for later use rather than passed to a generator here.
            trailData.value = settings.TrailData;
        }
    }
}
