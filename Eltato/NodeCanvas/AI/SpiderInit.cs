/*
 * Fills the Cave spider's blackboard and returns the settings as EnemyData. Gravity goes straight
 * onto the Rigidbody2D, and the animator's speed multiplier is read back. Timers, speed ranges and
 * retreat and jump values come from settings, and the chase range is derived from the sight
 * collider.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
    public class SpiderInit : InitEnemy
    {
        public BBParameter<float> flipToPlayerTimer;
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<Vector2> followSpeedRange;
        public BBParameter<Vector2> retreatSpeedRange;
        public BBParameter<Vector2> retreatCooldownRange;
        public BBParameter<float> retreatMinDistance;
        public BBParameter<float> retreatDuration;
        public BBParameter<float> chaseRangeExtraDistance;
        public BBParameter<Vector2> jumpCooldownRange;
        public BBParameter<float> jumpMaxDistance;
        public BBParameter<Rigidbody2D> rigidbody2d;
        public BBParameter<float> animatorSpeedMultiplier;
        public BBParameter<Animator> animator;
        public BBParameter<float> chaseRange;
        public BBParameter<CircleCollider2D> sightCircleCollider;

        protected override EnemyData Init()
        {
            SpiderSettings settings = GameSettings.Areas.Cave.Spider;
            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(SpiderSettings settings)
        {
            // Gravity is applied only to the rigidbody component; no blackboard parameter stores
            // it.
            rigidbody2d.value.gravityScale = settings.GravityScale;
            animatorSpeedMultiplier.value = animator.value.GetFloat("SpeedMultiplier");
            flipToPlayerTimer.value = settings.FlipToPlayerTimer;
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            followSpeedRange.value = settings.FollowSpeedRange;
            retreatSpeedRange.value = settings.RetreatSpeedRange;
            retreatCooldownRange.value = settings.RetreatCooldownRange;
            retreatMinDistance.value = settings.RetreatMinDistance;
            retreatDuration.value = settings.RetreatDuration;
            chaseRangeExtraDistance.value = settings.ChaseRangeExtraDistance;
            // Chase range is the sight circle's radius plus the extra distance, so a radius of 3
            // and 1.5 extra give 4.5. This line must stay after the one above, which writes the
            // extra distance it reads.
            chaseRange.value = sightCircleCollider.value.radius + chaseRangeExtraDistance.value;
            jumpCooldownRange.value = settings.JumpCooldownRange;
            jumpMaxDistance.value = settings.JumpMaxDistance;
        }
    }
}
