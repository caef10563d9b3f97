/*
 * Base for all crouched states. It lowers the hitbox by turning off the top collider, adds full
 * friction, turns jump into JumpOff and routes attacks to crouched variants. Entry and exit work
 * is skipped when moving between two crouched states, so the collider, friction and jump-buffer
 * flag stay as they are across such moves. Releasing down returns to IdlePS after the ground
 * checks in GroundSPS.
 */
using UnityEngine;

namespace Eltato.Player.States
{
    public abstract class CrouchedSPS : GroundSPS
    {
        public override void EnterState()
        {
            // Set before the early return, so every crouched state entered starts with crouch
            // actions enabled, including after one that cleared the flag.
            Blackboard.CrouchActionEnabled = true;

            if (LastStateIs<CrouchedSPS>())
                return;

            base.EnterState();

            // Stops GroundSPS.CheckConditions from using a buffered jump while crouched. Jump
            // presses here call JumpOff instead.
            Blackboard.ActiveJumpRemember = false;

            Physics.SetActiveTopCollider(false);
            Physics.FullFriction();

            Arsenal.SetWeaponPivot(this);
            Arsenal.SetShieldPivot(this);
        }

        public override void ExitState()
        {
            if (NextStateIs<CrouchedSPS>())
                return;

            base.ExitState();

            // Turned back on only when leaving the crouch family, matching the entry guard.
            Blackboard.ActiveJumpRemember = true;

            Physics.SetActiveTopCollider(true);
            Physics.NoFriction();
        }

        protected override void OnPrimaryPressed()
        {
            if (Blackboard.CrouchActionEnabled)
                Arsenal.TryCrouchPrimary();
        }

        protected override void OnSecondaryPressed()
        {
            if (Blackboard.CrouchActionEnabled)
                Arsenal.TryCrouchSecondary();
        }

        public override void EnterConditions()
        {
            base.EnterConditions();
            Input.OnDashDown += CheckDodgeTransition;
        }

        public override void ExitConditions()
        {
            base.ExitConditions();
            Input.OnDashDown -= CheckDodgeTransition;
        }

        /// <summary>
        /// A crouched dash press dodges only with no horizontal input and with stamina left. With a
        /// direction held, the press does nothing.
        /// </summary>
        private void CheckDodgeTransition()
        {
            if (Input.HorizontalDirectionPressed || !Status.HasStamina)
                return;

            SwitchState<DodgePS>();
        }

        protected override void OnJumpPressed() => Physics.JumpOff();

        public override void CheckConditions()
        {
            base.CheckConditions();
            
            if (!Input.DownDirectionPressed)
                SwitchState<IdlePS>();
        }
    }
}
