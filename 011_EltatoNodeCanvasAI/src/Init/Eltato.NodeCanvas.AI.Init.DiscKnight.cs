using Eltato.Data;

namespace Eltato.NodeCanvas.AI.Init
{
    public partial class DiscKnightInit : InitEnemy
    {
        /// <summary>
        /// Reads the disc knight tuning from the cathedral area settings and returns it.
        /// </summary>
        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Cathedral.DiscKnight;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(DiscKnightSettings settings)
        {
            // Both multipliers come from the animator's current value; the reverse one is the same
            // value negated.
            speedMultiplier.value = animator.value.GetFloat("SpeedMultiplier");
            reverseSpeedMultiplier.value = speedMultiplier.value * -1;
            
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            deathWaitTime.value = settings.DeathWaitTime;

            alertSpeedRange.value = settings.AlertSpeedRange;
            alertMoveTime.value = settings.AlertMoveTime;
            alertIdleTime.value = settings.AlertIdleTime;

            // The disc hit box gets damage bound to the transform and is then given this enemy as
            // its attacker.
            discHitbox.value += settings.DiscDamageData.Setup(agent.transform);
            discHitbox.value.SetAttacker(agent);

            attackDistance.value = settings.AttackDistance;
            attackCooldown.value = settings.AttackCooldown;

            discCurve.value = settings.DiscCurve;
            discDistance.value = settings.DiscDistance;
            maxAngle.value = settings.MaxAngle;
            minAngle.value = settings.MinAngle;
            discMovementTime.value = settings.DiscMovementTime;
            discIdleTime.value = settings.DiscIdleTime;

            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
