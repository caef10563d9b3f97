/*
 * Advances a rotation angle by one fixed step. The current velocity eases toward the target
 * velocity, then the angle moves by that velocity in the chosen direction and is normalized.
 * Velocity and angle live on the blackboard, so the state carries over between runs.
 */
using Eltato.Shared.Utils;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using HeaderAttribute = ParadoxNotion.Design.HeaderAttribute;

namespace Eltato.NodeCanvas.Rituals
{
    [Category("Eltato/Rituals/Wheel")]
    [Description("Calculates Smooth Rotation")]
    public class CalculateSmoothAngle : ActionTask
    {
        public enum RotationDirection
        {
            Clockwise,
            AntiClockwise
        }
        
        [Header("Variables")]
        public BBParameter<float> currentVelocity;
        public BBParameter<float> angleOut;
        
        [Header("Parameters")]
        public BBParameter<float> smoothness;
        public BBParameter<float> targetVelocity;
        public BBParameter<RotationDirection> rotationDirection;

        private const float VelocityTolerance = 1f;

        private float directionMultiplier;
        
        protected override void OnExecute()
        {
            directionMultiplier = GetRotationDirection();

            // The lerp factor is fixedDeltaTime times smoothness: with a smoothness of 5 and a
            // fixedDeltaTime of 0.02, the velocity closes 10 percent of the remaining gap each
            // step.
            currentVelocity.value = Mathf.Lerp(currentVelocity.value, targetVelocity.value, Time.fixedDeltaTime * smoothness.value);

            // A lerp alone only approaches the target, so once the velocity is within 1 unit it
            // snaps to the target exactly.
            if (Mathf.Abs(targetVelocity.value - currentVelocity.value) < VelocityTolerance)
            {
                currentVelocity.value = targetVelocity.value;
            }

            angleOut.value += directionMultiplier * currentVelocity.value * Time.fixedDeltaTime;
            angleOut.value = MathUtils.NormalizeAngle(angleOut.value);

            EndAction(true);
        }
        
        private float GetRotationDirection()
        {
            return rotationDirection.value == RotationDirection.AntiClockwise ? 1 : -1;
        }
    }
}
