/*
 * Sets up the FloatLands TribalWoman on top of BaseAxeEnemyInit. The shared projectile and jump
 * values are filled first, then her patrol range, death-jump ranges, despawn time and trail data
 * are copied into the blackboard.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI.Init;
using Eltato.Effects;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class TribalWomanInit : BaseAxeEnemyInit
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<Vector2> DeathJumpVelocityXRange;
        public BBParameter<Vector2> DeathJumpVelocityYRange;
        public BBParameter<float> TimeBeforeDespawn;
        public BBParameter<TrailData> TrailData;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.FloatLands.TribalWoman;
            
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(TribalWomanSettings settings)
        {
            SetupBaseVariables(settings);

            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            DeathJumpVelocityXRange.value = settings.DeathJumpVelocityXRange;
            DeathJumpVelocityYRange.value = settings.DeathJumpVelocityYRange;
            TimeBeforeDespawn.value = settings.TimeBeforeDespawn;

            // The trail data is only stored for the graph; this task initialises no
            // TrailGenerator.
            TrailData.value = settings.TrailData;
        }
    }
}
