/*
 * Copies the City ninja settings into blackboard parameters: patrol, chase, attack timing and
 * dodge values are assigned, and the trail generator is initialised first. The dagger damage built
 * for this agent is added to the dagger hit box, and the settings are returned as EnemyData.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using UnityEngine;
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public class NinjaInit : InitEnemy
    {
        public BBParameter<float> patrolTimeToTurn;
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<float> delayToDeathParticle;
        public BBParameter<float> idleTime;
        public BBParameter<float> chaseDistance;
        public BBParameter<Vector2> dashSpeed;
        public BBParameter<float> dashDuration;
        public BBParameter<float> maxAttackDuration;
        public BBParameter<float> distanceToStartAttack;
        public BBParameter<float> distanceToExecuteAttack;
        public BBParameter<float> dodgeChance;
        public BBParameter<float> dodgeChangeAfterAttack;
        public BBParameter<float> dodgeMinTargetDistance;
        public BBParameter<Vector2> dodgeJumpDistance;
        public BBParameter<float> dodgeJumpDuration;
        public BBParameter<TrailGenerator> trailGenerator;
        public BBParameter<HitBox> daggerHitBox;

        protected override EnemyData Init()
        {
            NinjaSettings settings = GameSettings.Areas.City.Ninja;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(NinjaSettings settings)
        {
            // Runs before every other write, so an unset trail generator throws before any
            // blackboard value changes.
            trailGenerator.value.Init(settings.TrailData);
            patrolTimeToTurn.value = settings.PatrolTimeToTurn;
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            delayToDeathParticle.value = settings.DelayToDeathParticle;
            idleTime.value = settings.IdleTime;
            chaseDistance.value = settings.ChaseDistance;
            // Dash speed is a single float in settings, widened to a horizontal vector: a
            // DashSpeed of 12 becomes (12, 0).
            dashSpeed.value = new Vector2(settings.DashSpeed,0f);
            dashDuration.value = settings.DashDuration;
            maxAttackDuration.value = settings.MaxAttackDuration;
            distanceToStartAttack.value = settings.DistanceToStartAttack;
            distanceToExecuteAttack.value = settings.DistanceToExecuteAttack;
            // Setup gets this agent's transform. Its result goes through HitBox's + operator with
            // the current hit box and is written back.
            daggerHitBox.value += settings.DaggerAttackDamage.Setup(agent.transform);
            dodgeChance.value = settings.DodgeChance;
            dodgeChangeAfterAttack.value = settings.DodgeChangeAfterAttack;
            dodgeMinTargetDistance.value = settings.DodgeMinTargetDistance;
            // The same widening as dash speed: a DodgeJumpDistance of 3 becomes (3, 0).
            dodgeJumpDistance.value = new Vector2(settings.DodgeJumpDistance,0f);
            dodgeJumpDuration.value = settings.DodgeJumpDuration;
        }
    }
}
