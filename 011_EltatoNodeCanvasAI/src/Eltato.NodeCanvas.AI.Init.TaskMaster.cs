using Eltato.Data;

namespace Eltato.NodeCanvas.AI
{
    public partial class TaskMasterInit : InitEnemy
    {
        /// <summary>
        /// Reads the task master tuning from the temple area settings and returns it.
        /// </summary>
        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.TaskMaster;

            SetupVariables(settings);
            
            return settings;
        }

        private void SetupVariables(TaskMasterSettings settings)
        {
            // Both multipliers come from the animator's current value; the reverse one is the same
            // value negated.
            SpeedMultiplier.value = Animator.value.GetFloat("SpeedMultiplier");
            ReverseSpeedMultiplier.value = SpeedMultiplier.value * -1;

            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            FollowSpeedRange.value = settings.FollowSpeedRange;

            // Adds attack damage bound to the transform onto the hit box without replacing it.
            AttackHitBox.value += settings.AttackDamageData.Setup(agent.transform);
            AttackDistance.value = settings.AttackDistance;
            RetreatTime.value = settings.RetreatTime;
            Cooldown.value = settings.Cooldown;

            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
