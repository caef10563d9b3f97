/*
 * Mirrors BigInsectInit field for field but reads the Temple area's DarkInsect settings. It copies
 * speed, cooldowns, random-movement rect, patrol timings and both curves into the blackboard, then
 * returns the settings for the agent's Setup.
 */
using Eltato.Data;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class DarkInsectInit : InitEnemy
    {
        /// <summary>
        /// Assigning a BBParameter's value writes to the linked blackboard variable, so the graph's
        /// movement and attack tasks see these values once the task has run.
        /// </summary>
        public BBParameter<float> Speed;
        public BBParameter<float> AtkCooldown;
        public BBParameter<Vector2> RandomMovementRectSize;
        public BBParameter<Vector2> RandomMovementOffset;
        public BBParameter<float> MovementCooldown;
        public BBParameter<float> DistanceToAttack;
        public BBParameter<float> PatrolAreaRadius;
        public BBParameter<float> PatrolWaitTime;
        public BBParameter<float> PatrolMoveTime;
        public BBParameter<AnimationCurve> curveX;
        public BBParameter<AnimationCurve> curveY;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Temple.DarkInsect;

            SetupVariables(settings);

            return settings;
        }

        /// <summary>
        /// Called from Init before the return, so the blackboard is complete by the time InitEnemy
        /// hands the data to the agent.
        /// </summary>
        private void SetupVariables(DarkInsectSettings settings)
        {
            Speed.value = settings.Speed;
            AtkCooldown.value = settings.AtkCooldown;
            RandomMovementRectSize.value = settings.RandomMovementRectSize;
            RandomMovementOffset.value = settings.RandomMovementOffset;
            MovementCooldown.value = settings.MovementCooldown;
            DistanceToAttack.value = settings.DistanceToAttack;
            PatrolAreaRadius.value = settings.PatrolAreaRadius;
            PatrolWaitTime.value = settings.PatrolWaitTime;
            PatrolMoveTime.value = settings.PatrolMoveTime;
            curveX.value = settings.CurveX;
            curveY.value = settings.CurveY;
        }
    }
}
