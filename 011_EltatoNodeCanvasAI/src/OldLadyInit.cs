using Eltato.Data;
using Eltato.NodeCanvas.AI;

namespace Eltato.NodeCanvas.AI
{
    /// <summary>
    /// Copies Cathedral old lady tuning into her behaviour-tree variables.
    /// </summary>
    public class OldLadyInit : InitEnemy
    {
        protected override EnemyData Init()
        {
            OldLadySettings settings = GameSettings.Areas.Cathedral.OldLady;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(OldLadySettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            // The fire damage data is assigned as it stands, without a Setup call against the
            // agent.
            fireDamageData.value = settings.FireDamageData;
            fireLifetime.value = settings.FireLifetime;
            spawnFireWaitTime.value = settings.SpawnFireWaitTime;
            deathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
