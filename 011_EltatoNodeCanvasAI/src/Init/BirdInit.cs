using Eltato.Data;
using Eltato.NodeCanvas.AI;

namespace Eltato.NodeCanvas.AI.Init
{
    /// <summary>
    /// Start-up for the Bird, reading its tuning from the FloatLands area settings.
    /// </summary>
    public class BirdInit : InitEnemy
    {
        protected override EnemyData Init()
        {
            BirdSettings settings = GameSettings.Areas.FloatLands.Bird;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(BirdSettings settings)
        {
            StartFollowDistance.value = settings.StartFollowDistance;
            // The stop distance is derived, not stored: start distance plus the extra margin, so
            // with 5 and 2 following stops at 7. This keeps the stop distance above the start
            // distance whenever the extra margin is positive.
            StopFollowDistance.value = StartFollowDistance.value + settings.StopFollowExtraDistance;
            CooldownTime.value = settings.CooldownTime;
            PatrolCurve.value = settings.PatrolCurve;
            MoveTime.value = settings.MoveTime;
            PatrolRadius.value = settings.PatrolRadius;
            IdleTime.value = settings.IdleTime;
            FollowSpeedRange.value = settings.FollowSpeedRange;
            AverageBirdHeight.value = settings.AverageBirdHeight;
            AverageBirdXDistance.value = settings.AverageBirdXDistance;
            RandomPositionRadius.value = settings.RandomPositionRadius;
            ScreamParticlesDuration.value = settings.ScreamParticlesDuration;
            AttackSpeed.value = settings.AttackSpeed;
            AttackDistance.value = settings.AttackDistance;
            FallGravity.value = settings.FallGravity;
            DisappearTime.value = settings.DisappearTime;
            // The trail generator must already be assigned in the graph, since it is used here
            // without a check.
            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
