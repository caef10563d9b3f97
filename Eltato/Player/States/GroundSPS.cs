/*
 * Shared base for standing and crouched ground states. It resets the air abilities on landing,
 * wires jump, rope, primary, secondary and sub-weapon presses, and watches for leaving the ground.
 * Setup in EnterState runs only when arriving from a state outside this family, so
 * ground-to-ground moves keep their physics. CheckConditions gives a buffered jump priority, then
 * starts coyote time and falls when ground is lost. Subclasses change behaviour through the
 * virtual press and fall handlers.
 */
using UnityEngine;
using Eltato.Shared;
using Eltato.Inputs;
using Eltato.Player.States;


namespace Eltato.Player.States
{
    public abstract class GroundSPS : PlayerState
    {
        private RopeController PlayerRope => Controller.RopeController;

        public override void EnterState()
        {
            // Pivots are reassigned on every entry, even between ground states.
            Arsenal.SetWeaponPivot(this);
            Arsenal.SetShieldPivot(this);

            // The rest is landing setup, skipped when coming from another ground state.
            if (LastStateIs<GroundSPS>())
                return;

            if (LastStateIs<AirSPS>())
                VFX.Landing();

            // Landing restores both jumps, the air dash and air and crouch actions.
            Blackboard.FirstJump = true;
            Blackboard.SecondJump = true;
            Blackboard.CanAirDash = true;
            Blackboard.AirActionEnabled = true;
            Blackboard.CrouchActionEnabled = true;

            Physics.SetGravityScale(PhysicsSettings.GroundedGravity);

            VFX.SetActiveTrail(false);

            Animator.SetAirGroundBlend(1f);
        }

        public override void EnterConditions()
        {
            Input.OnJumpDown += OnJumpPressed;
            Input.OnRopeDown += OnRopePressed;
            Input.OnPrimarySkillDown += OnPrimaryPressed;
            Input.OnSecondarySkillDown += OnSecondaryPressed;
            Input.OnSubWeaponDown += TransitionToSubWeapon;
        }

        public override void ExitConditions()
        {
            Input.OnJumpDown -= OnJumpPressed;
            Input.OnRopeDown -= OnRopePressed;
            Input.OnPrimarySkillDown -= OnPrimaryPressed;
            Input.OnSecondarySkillDown -= OnSecondaryPressed;
            Input.OnSubWeaponDown -= TransitionToSubWeapon;
        }

        protected virtual void OnSecondaryPressed() => Arsenal.TryStandSecondary();

        protected virtual void OnPrimaryPressed()
        {
            if (Input.UpDirectionPressed && PlayerInputs.SubWeaponCombo)
            {
                TransitionToSubWeapon();
                return;
            }

            Arsenal.TryStandPrimary();
        }

        private void TransitionToSubWeapon() => Arsenal.TryStandSubWeapon();

        protected virtual void OnRopePressed()
        {
            // Requires the rope ability and a ring in range. The ring is locked before switching
            // so RopePS has a target.
            if (Status.RopeAvailable && PlayerRope.HasRing)
            {
                PlayerRope.LockRing();
                SwitchState<RopePS>();
            }
        }

        public override void CheckConditions()
        {
            // A jump pressed shortly before landing is buffered under TimeToRememberJumpKB and
            // fires here. Crouched states turn this off through ActiveJumpRemember.
            if (Blackboard.ActiveJumpRemember && FacilitatorBuffer.HasKey(Blackboard.TimeToRememberJumpKB))
            {
                FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberJumpKB);
                OnJumpPressed();
            }
            else
            {
                if (!Physics.CheckGround())
                {
                    // Coyote time is buffered first, so the falling state can still let a jump
                    // through for a short time after leaving a ledge.
                    FacilitatorBuffer.SendToBuffer(Blackboard.CoyoteTimeKB, ActionWindowSettings.CoyoteTime);

                    TransitionToFall();
                }
                else if (Input.SecondarySkillPressed && Arsenal.CanUseShield)
                    OnSecondaryPressed();
            }
        }

        protected virtual void TransitionToFall() => SwitchState<FallingPS>();

        protected virtual void OnJumpPressed() => SwitchState<JumpPS>();

        public override void DrawGizmos() => Physics.DrawGizmos();
    }
}
