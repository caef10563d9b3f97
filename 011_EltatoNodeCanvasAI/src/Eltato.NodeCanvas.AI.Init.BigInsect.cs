using Eltato.Data;

namespace Eltato.NodeCanvas.AI
{
    public partial class BigInsectInit : InitEnemy
    {
        /// <summary>
        /// Reads the big insect tuning from the forest area settings and returns it.
        /// </summary>
        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Forest.BigInsect;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(BigInsectSettings settings)
        {
            // Each value is copied one to one into the graph variable of the same name.
            Speed.value = settings.Speed;
            AtkCooldown.value = settings.AtkCooldown;
            RandomMovementRectSize.value = settings.RandomMovementRectSize;
            RandomMovementOffset.value = settings.RandomMovementOffset;
            MovementCooldown.value = settings.MovementCooldown;
            DistanceToAttack.value = settings.DistanceToAttack;
            PatrolAreaRadius.value = settings.PatrolAreaRadius;
            PatrolWaitTime.value = settings.PatrolWaitTime;
            PatrolMoveTime.value = settings.PatrolMoveTime;
            // The two curves shape movement on each axis separately.
            curveX.value = settings.CurveX;
            curveY.value = settings.CurveY;
        }
    }
}
