using Eltato.Data;
using Eltato.NodeCanvas.AI;

namespace Eltato.NodeCanvas.AI
{
    /// <summary>
    /// Bandit tuning for the City area: movement, jumps, a dash and stealing.
    /// </summary>
    public class BanditInit : InitEnemy
    {
        protected override EnemyData Init()
        {
            BanditSettings settings = GameSettings.Areas.City.Bandit;
            SetupVariables(settings);
            
            return settings;
        }

        private void SetupVariables(BanditSettings settings)
        {
            deathDuration.value = settings.DeathDuration;
            flipUdpateTime.value = settings.FlipUpdateTime;
            patrolTimeToTurn.value = settings.PatrolTimeToTurn;
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            followSpeedRange.value = settings.FollowSpeedRange;
            runSpeedRange.value = settings.RunSpeedRange;
            smallJumpsAmount.value = settings.SmallJumpsAmount;
            smallJumpXRange.value = settings.SmallJumpXRange;
            smallJumpYRange.value = settings.SmallJumpYRange;
            bigJumpXRange.value = settings.BigJumpXRange;
            bigJumpYRange.value = settings.BigJumpYRange;
            dashCurve.value = settings.DashCurve;
            dashDuration.value = settings.DashDuration;
            dashDistance.value = settings.DashDistance;
            // The share of something the bandit steals, kept as the settings give it.
            stealPercentage.value = settings.StealPercentage;
            // The trail generator must be assigned in the blackboard before spawn.
            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
