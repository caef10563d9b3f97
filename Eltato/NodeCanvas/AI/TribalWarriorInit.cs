/*
 * Sets up the FloatLands TribalWarrior. It merges the attack damage into the attack hit box and
 * copies the patrol range, cooldown, idle time, player distance, step counts, head spin torque and
 * death wait time into the blackboard.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public partial class TribalWarriorInit : InitEnemy
    {
        public BBParameter<Vector2> PatrolSpeedRange;
        public BBParameter<float> Cooldown;
        public BBParameter<float> IdleTime;
        public BBParameter<float> PlayerMinDistance;
        public BBParameter<int> MinSteps;
        public BBParameter<int> MaxSteps;
        public BBParameter<int> MinStepsBack;
        public BBParameter<int> MaxStepsBack;
        public BBParameter<float> HeadSpinTorque;
        public BBParameter<float> DeathWaitTime;
        public BBParameter<HitBox> AttackHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.FloatLands.TribalWarrior;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(TribalWarriorSettings settings)
        {
            PatrolSpeedRange.value = settings.PatrolSpeedRange;
            Cooldown.value = settings.Cooldown;

            // Setup receives the agent's transform, and its result joins the HitBox through the +
            // operator.
            AttackHitBox.value += settings.AttackDamage.Setup(agent.transform);

            IdleTime.value = settings.IdleTime;

            PlayerMinDistance.value = settings.PlayerMinDistance;

            // Step counts are int parameters, with the minimum and maximum kept as two separate
            // values for forward steps and for steps back.
            MinSteps.value = settings.MinSteps;
            MaxSteps.value = settings.MaxSteps;
            
            MinStepsBack.value = settings.MinStepsBack;
            MaxStepsBack.value = settings.MaxStepsBack;

            HeadSpinTorque.value = settings.HeadSpinTorque;
            DeathWaitTime.value = settings.DeathWaitTime;
        }
    }
}
