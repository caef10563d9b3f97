/*
 * Abstract base holding the Deep One parameters that FlameDeepOneInit extends: patrol and follow
 * speeds, head and body velocities, head spin torque, disappear time and attack damage. Subclasses
 * call SetupBaseVariables from their own setup and implement Init themselves.
 */
using Eltato.Data;
using Eltato.BattleSystem;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI.Init
{
    public abstract partial class BaseDeepOneInit : InitEnemy
    {
        public BBParameter<Vector2> patrolSpeedRange;
        public BBParameter<Vector2> followSpeedRange;
        public BBParameter<float> stopFollowDistance;
        public BBParameter<float> headSpinTorque;
        public BBParameter<Vector2> headVelocity;
        public BBParameter<Vector2> bodyVelocity;
        public BBParameter<float> timeUntilDisappear;
        public BBParameter<DamageData> attackDamage;
        public BBParameter<HitBox> attackHitBox;

        protected void SetupBaseVariables(BaseDeepOneSettings settings)
        {
            patrolSpeedRange.value = settings.PatrolSpeedRange;
            followSpeedRange.value = settings.FollowSpeedRange;
            stopFollowDistance.value = settings.StopFollowDistance;

            headSpinTorque.value = settings.HeadSpinTorque;
            headVelocity.value = settings.HeadVelocity;
            bodyVelocity.value = settings.BodyVelocity;

            timeUntilDisappear.value = settings.TimeUntilDisappear;

            var transform = agent.transform;
            // Setup is called twice with the same transform: one result is stored as the
            // attackDamage value, and the other is merged into the attack hit box through its +
            // operator.
            attackDamage.value = settings.AttackDamage.Setup(transform);
            attackHitBox.value += settings.AttackDamage.Setup(transform);
        }
    }
}
