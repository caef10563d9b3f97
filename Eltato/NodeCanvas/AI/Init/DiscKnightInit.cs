/*
 * Configures the Cathedral DiscKnight. It reads the animator's speed multiplier and its negation,
 * copies the patrol, alert, attack and disc values into the blackboard, sets up the disc hit box
 * and initialises the trail generator. Init runs this before returning the settings to InitEnemy.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    public partial class DiscKnightInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<float> deathWaitTime;
        public BBParameter<Vector2> alertSpeedRange;
        public BBParameter<float> alertMoveTime;
        public BBParameter<float> alertIdleTime;
        public BBParameter<float> attackDistance;
        public BBParameter<float> attackCooldown;
        public BBParameter<AnimationCurve> discCurve;
        public BBParameter<float> discDistance;
        public BBParameter<float> maxAngle;
        public BBParameter<float> minAngle;
        public BBParameter<float> discMovementTime;
        public BBParameter<float> discIdleTime;
        public BBParameter<float> speedMultiplier;
        public BBParameter<Animator> animator;
        public BBParameter<float> reverseSpeedMultiplier;
        public BBParameter<HitBox> discHitbox;
        public BBParameter<TrailGenerator> trailGenerator;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.Cathedral.DiscKnight;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(DiscKnightSettings settings)
        {
            // The value is read from the Animator's float parameter when the task runs; the
            // reversed value is the same number negated, so 0.8 gives -0.8.
            speedMultiplier.value = animator.value.GetFloat("SpeedMultiplier");
            reverseSpeedMultiplier.value = speedMultiplier.value * -1;
            
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            deathWaitTime.value = settings.DeathWaitTime;

            alertSpeedRange.value = settings.AlertSpeedRange;
            alertMoveTime.value = settings.AlertMoveTime;
            alertIdleTime.value = settings.AlertIdleTime;

            discHitbox.value += settings.DiscDamageData.Setup(agent.transform);
            // SetAttacker runs after the compound assignment, so it acts on the HitBox that the +
            // operator produced and that the parameter now holds.
            discHitbox.value.SetAttacker(agent);

            attackDistance.value = settings.AttackDistance;
            attackCooldown.value = settings.AttackCooldown;

            // The disc's curve, distance, angle limits and timings are stored unchanged for the
            // graph's tasks to read.
            discCurve.value = settings.DiscCurve;
            discDistance.value = settings.DiscDistance;
            maxAngle.value = settings.MaxAngle;
            minAngle.value = settings.MinAngle;
            discMovementTime.value = settings.DiscMovementTime;
            discIdleTime.value = settings.DiscIdleTime;

            trailGenerator.value.Init(settings.TrailData);
        }
    }
}
