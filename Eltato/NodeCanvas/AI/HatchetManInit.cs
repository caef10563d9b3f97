/*
 * Sets up the Temple HatchetMan. BaseAxeEnemyInit's shared projectile and jump setup runs first,
 * then the idle-jump ranges and death wait time are added.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI.Init;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class HatchetManInit : BaseAxeEnemyInit
    {
        public BBParameter<Vector2> idleJumpVelocityX;
        public BBParameter<Vector2> idleJumpVelocityY;
        public BBParameter<float> deathWaitTime;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.HatchetMan;

            SetupVariables(settings);

            return settings;
        }
        
        private void SetupVariables(HatchetManSettings settings)
        {
            SetupBaseVariables(settings);

            // The settings' range fields land in parameters whose names drop the Range suffix;
            // each Vector2 is copied unchanged.
            idleJumpVelocityX.value = settings.IdleJumpVelocityXRange;
            idleJumpVelocityY.value = settings.IdleJumpVelocityYRange;
            deathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
