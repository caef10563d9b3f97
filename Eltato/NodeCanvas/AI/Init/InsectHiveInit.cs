/*
 * Copies the insect hive's vision range, maximum enemy amount and spawn cooldown from the Forest
 * area of GameSettings into blackboard parameters. It then returns the settings to the base class
 * as its EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI.Init
{
    public class InsectHiveInit : InitEnemy
    {
        public BBParameter<float> enemyVision;
        public BBParameter<int> maxEnemiesAmount;
        public BBParameter<float> spawnCooldown;

        protected override EnemyData Init()
        {
            InsectHiveSettings settings = GameSettings.Areas.Forest.InsectHive;
            SetupVariables(settings);
            return settings;
        }

        private void SetupVariables(InsectHiveSettings settings)
        {
            enemyVision.value = settings.EnemyVision;
            maxEnemiesAmount.value = settings.MaxEnemiesAmount;
            spawnCooldown.value = settings.SpawnCooldown;
        }
    }
}
