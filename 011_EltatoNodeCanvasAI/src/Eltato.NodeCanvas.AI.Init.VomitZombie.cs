using Eltato.Data;

namespace Eltato.NodeCanvas.AI
{
    public partial class VomitZombieInit : InitEnemy
    {
        /// <summary>
        /// Reads the vomit zombie tuning from the forest area settings and returns it.
        /// </summary>
        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Forest.VomitZombie;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(VomitZombieSettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            gruntWaitTime.value = settings.GruntWaitTime;
            vomitSpeedYLimitRange.value = settings.VomitSpeedYLimitRange;
            vomitSpeedXRange.value = settings.VomitSpeedXRange;
            vomitCooldown.value = settings.VomitCooldown;

            // The vomit damage is bound to this enemy's transform before it is stored.
            vomitDamage.value = settings.VomitDamage.Setup(agent.transform);
        }
    }
}
