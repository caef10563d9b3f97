/*
 * Sets up the FloatLands WormBaby. It copies the immersion, gravity, patrol, slope rotation, jump,
 * braking and immerse timing values into the blackboard, and turns the single emerge offset into a
 * range.
 */
using Eltato.Data;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
    public partial class WormBabyInit : InitEnemy
    {
        public BBParameter<float> immersedTime;
        public BBParameter<float> gravity;
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<float> slopeRotationSpeed;
        public BBParameter<Vector2> emergeOffsetXRange;
        public BBParameter<Vector2> jumpVelocity;
        public BBParameter<float> degreesOfJumpRotation;
        public BBParameter<float> jumpingRotationSpeed;
        public BBParameter<float> brakingDuration;
        public BBParameter<float> timeToImmerse;

        protected override EnemyData Init()
        {
            var settings = GameSettings.Areas.FloatLands.WormBaby;

            SetupVariables(settings);

            return settings;
        }
        
        private void SetupVariables(WormBabySettings settings)
        {
            immersedTime.value = settings.ImmersedTime;
            // Gravity goes to a blackboard float, not to a Rigidbody2D as in TribalGiantInit, so
            // it takes effect only where the graph reads it.
            gravity.value = settings.Gravity;
            
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            slopeRotationSpeed.value = settings.SlopeRotationSpeed;

            // The single offset becomes a range centred on zero: EmergeOffsetX 2 gives (-2, 2),
            // and a negative setting would give a range whose x is larger than its y.
            emergeOffsetXRange.value = new Vector2(-settings.EmergeOffsetX, settings.EmergeOffsetX);

            jumpVelocity.value = settings.JumpVelocity;
            degreesOfJumpRotation.value = settings.DegreesOfJumpRotation;
            jumpingRotationSpeed.value = settings.JumpingRotationSpeed;

            brakingDuration.value = settings.BrakingDuration;
            
            timeToImmerse.value = settings.TimeToImmerse;
        }
    }
}
