/*
 * Standing deflect: it plays the deflect animation on the invincible physics layer, ignores
 * further secondary presses, and turns a jump into an air deflect jump. It returns to IdlePS when
 * the animation ends. On exit the default layer is restored unless another invincibility window is
 * still running, so that window is not cut short.
 */
using UnityEngine;

namespace Eltato.Player.States
{
    public class StandDeflectionPS : GroundSPS
    {
        public override void EnterState()
        {
            base.EnterState();

            Animator.Deflection();
            Physics.PlayerInvincibleLayer();
            Physics.FullFriction();

            SFX.Deflection();
        }

        public override void CheckConditions()
        {
            base.CheckConditions();

            if (Animator.State == AnimatorState.Standard)
            {
                SwitchState<IdlePS>();
            }
        }

        public override void ExitState()
        {
            // The layer is left as it is while Blackboard.OnInvincibleTime is set, so whatever
            // started that window keeps its protection.
            if (!Blackboard.OnInvincibleTime)
                Physics.PlayerDefaultLayer();

            base.ExitState();
        }

        /// <summary>
        /// Empty override: secondary presses, including a held shield in the base checks, do
        /// nothing during a deflect.
        /// </summary>
        protected override void OnSecondaryPressed()
        {
        }

        protected override void OnJumpPressed()
        {
            SwitchState<AirDeflectionJumpPS>();
        }
    }
}
