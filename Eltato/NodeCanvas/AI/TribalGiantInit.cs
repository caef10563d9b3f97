/*
 * Configures the FloatLands TribalGiant's physics, animation speed and behaviour values. It sets
 * the rigidbody's gravity scale directly and records the animator's current speed multiplier along
 * with a battle speed and its negation. It splits two Vector2 settings into separate x and y
 * parameters, copies jump, skull and death values, and merges the skull damage into the skull hit
 * box.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class TribalGiantInit : InitEnemy
    {
        public BBParameter<float> battleSpeedMultiplier;
        public BBParameter<float> battleReverseSpeedMultiplier;
        public BBParameter<float> idleTime;
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<Vector2> battleSpeedRange;
        public BBParameter<float> xRetreatRangeDistance;
        public BBParameter<float> yRetreatRangeDistance;
        public BBParameter<float> skullAttackDistanceToAttack;
        public BBParameter<float> timeBeforeSkullAttack;
        public BBParameter<float> xDistanceToJump;
        public BBParameter<float> yDistanceToJump;
        public BBParameter<Vector2> jumpYSpeedRange;
        public BBParameter<float> jumpXSpeed;
        public BBParameter<DamageData> impactDamage;
        public BBParameter<Vector2> skullVelocity;
        public BBParameter<float> skullLifetime;
        public BBParameter<float> skullTorque;
        public BBParameter<Vector2> deathVelocity;
        public BBParameter<float> deathWaitTime;
        public BBParameter<Rigidbody2D> rigidbody2d;
        public BBParameter<float> defaultSpeedMultiplier;
        public BBParameter<Animator> animator;
        public BBParameter<HitBox> skullHitBox;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.FloatLands.TribalGiant;

            SetupVariables(settings);

            return settings;
        }

        private void SetupVariables(TribalGiantSettings settings)
        {
            // This writes straight to the Rigidbody2D component rather than to a blackboard
            // variable, so the gravity scale changes on the physics body as soon as the task runs.
            rigidbody2d.value.gravityScale = settings.Gravity;
            
            // The default multiplier comes from the Animator, while both battle values come from
            // the settings: BattleAnimationSpeed 1.4 gives 1.4 and -1.4.
            defaultSpeedMultiplier.value = animator.value.GetFloat("SpeedMultiplier");
            battleSpeedMultiplier.value = settings.BattleAnimationSpeed;
            battleReverseSpeedMultiplier.value = settings.BattleAnimationSpeed * -1;

            idleTime.value = settings.IdleTime;
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            battleSpeedRange.value = settings.BattleSpeedRange;
            
            // The settings hold each distance as a Vector2, and its x and y go to separate float
            // parameters, so (5, 2) becomes 5 and 2.
            xRetreatRangeDistance.value = settings.RetreatRangeDistance.x;
            yRetreatRangeDistance.value = settings.RetreatRangeDistance.y;

            skullAttackDistanceToAttack.value = settings.SkullAttackDistanceToAttack;
            timeBeforeSkullAttack.value = settings.TimeBeforeSkullAttack;

            xDistanceToJump.value = settings.DistanceRangeToJump.x;
            yDistanceToJump.value = settings.DistanceRangeToJump.y;
            
            jumpYSpeedRange.value = settings.JumpYSpeedRange;
            jumpXSpeed.value = settings.JumpXSpeed;
            
            // Impact damage is stored as given, without Setup; only the skull damage below goes
            // through Setup and into a hit box.
            impactDamage.value = settings.ImpactDamage;
            skullVelocity.value = settings.SkullVelocity;
            skullLifetime.value = settings.SkullLifetime;
            skullTorque.value = settings.SkullTorque;
            
            deathVelocity.value = settings.DeathVelocity;
            deathWaitTime.value = settings.DeathWaitTime;

            skullHitBox.value += settings.SkullDamage.Setup(agent.transform);
        }
    }
}
