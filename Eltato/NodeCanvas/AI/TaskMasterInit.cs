/*
 * Sets up the Temple TaskMaster the same way GiantRatInit handles its speed multiplier. The
 * Animator's current SpeedMultiplier and its negation go into the blackboard, the attack damage is
 * merged into the attack hit box, and the movement, attack and death values are copied unchanged.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class TaskMasterInit : InitEnemy
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<Vector2> FollowSpeedRange;
        public BBParameter<float> AttackDistance;
        public BBParameter<float> RetreatTime;
        public BBParameter<float> Cooldown;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<float> SpeedMultiplier;
        public BBParameter<Animator> Animator;
        public BBParameter<float> ReverseSpeedMultiplier;
        public BBParameter<HitBox> AttackHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.TaskMaster;

            SetupVariables(settings);
            
            return settings;
        }

        private void SetupVariables(TaskMasterSettings settings)
        {
            // The Animator parameter must reference the enemy's Animator; with SpeedMultiplier at
            // 1.2, the reverse value becomes -1.2.
            SpeedMultiplier.value = Animator.value.GetFloat("SpeedMultiplier");
            ReverseSpeedMultiplier.value = SpeedMultiplier.value * -1;

            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            FollowSpeedRange.value = settings.FollowSpeedRange;

            AttackHitBox.value += settings.AttackDamageData.Setup(agent.transform);
            AttackDistance.value = settings.AttackDistance;
            RetreatTime.value = settings.RetreatTime;
            Cooldown.value = settings.Cooldown;

            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
