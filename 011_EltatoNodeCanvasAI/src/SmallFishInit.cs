using Eltato.Data;
using Eltato.NodeCanvas.AI;

namespace Eltato.NodeCanvas.AI
{
    /// <summary>
    /// Small fish swim and jump tuning for the Cave area.
    /// </summary>
    public class SmallFishInit : InitEnemy
    {
        protected override EnemyData Init()
        {
            SmallFishSettings settings = GameSettings.Areas.Cave.SmallFish;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SmallFishSettings settings)
        {
            patrolSpeed.value = settings.patrolSpeed;
            attackCooldown.value = settings.attackCooldown;
            jumpSpeedRange.value = settings.jumpSpeedRange;
            // Separate jump, fall and buoyancy gravities; the fall speed is capped by
            // maxFallVelocity.
            jumpGravity.value = settings.jumpGravity;
            fallGravity.value = settings.fallGravity;
            maxFallVelocity.value = settings.maxFallVelocity;
            bouyanceGravity.value = settings.bouyanceGravity;
        }
    }
}
