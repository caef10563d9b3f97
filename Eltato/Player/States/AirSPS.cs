/*
 * Shared base for airborne player states. On entry it removes friction and places the weapon and
 * shield pivots. Each update it drives horizontal air velocity, caps the fall speed and decays any
 * boost. On exit it clears the boost and the trail. EnterConditions subscribes to the skill, rope,
 * dash, jump and sub-weapon input events, and ExitConditions removes them; each press is routed to
 * a transition. Subclasses override OnPrimaryPressed, OnSecondaryPressed and SetJumpState to
 * change those reactions, and set allowFlip to control facing.
 */
using Eltato.Data;
using Eltato.Inputs;
using UnityEngine;
namespace Eltato.Player.States
{
	public abstract class AirSPS : PlayerState
	{
		/// <summary>
		/// Set by subclasses on entry; when true, UpdateState turns the character to face the
		/// horizontal input.
		/// </summary>
		protected bool allowFlip;

		public override void EnterState()
		{
            // Moving between two air states keeps the setup done by the first, so friction, blend
            // and pivots are only set when coming from a non-air state.
            if (LastStateIs<AirSPS>()) return;

            Physics.NoFriction();
            Animator.SetAirGroundBlend(0f);
            Arsenal.SetWeaponPivot(this);
            Arsenal.SetShieldPivot(this);
        }

        public override void UpdateState()
        {
            var hor = Input.Direction.x;
            // Horizontal speed follows input directly with no acceleration, e.g. input 0.5 and
            // AirMoveVelocity 8 gives x = 4; vertical speed is kept from physics.
            var velocity = new Vector2(hor * PhysicsSettings.AirMoveVelocity, Physics.Velocity.y);
            var maxY = -PhysicsSettings.MaxFallingVelocity;

            // Only downward speed is clamped: with MaxFallingVelocity 20, a y of -25 becomes -20,
            // while upward velocity is left as it is.
            if (velocity.y < maxY) velocity.y = maxY;

            // AirBoost adds extra horizontal speed in the input direction and shrinks by
            // AirBoostDamp each fixed step; once it reaches zero or goes slightly below, this
            // block stops running.
            if (Blackboard.AirBoost > 0)
            {
                velocity.x += Blackboard.AirBoost * hor;
                Blackboard.AirBoost -= PhysicsSettings.AirBoostDamp * Time.fixedDeltaTime;
            }


            Physics.SetVelocity(velocity);

            if (allowFlip) Physics.UpdateFlip(hor);
        }

        public override void ExitState() { 
            // Air-to-air changes skip the cleanup so boost and trail carry over, and the landing
            // sound plays only when the next state is a ground state.
            if (NextStateIs<AirSPS>()) return;

            if (NextStateIs<GroundSPS>()) SFX.Landing();

            Blackboard.AirBoost = 0f;
            VFX.SetActiveTrail(false);
        }

        public override void EnterConditions()
        {
            Input.OnPrimarySkillDown += OnPrimaryPressed;
            Input.OnSecondarySkillDown += OnSecondaryPressed;
            Input.OnRopeDown += CheckForRope;
            Input.OnDashDown += CheckForAirDash;
            Input.OnJumpDown += CheckForJump;
            Input.OnSubWeaponDown += TransitionToSubWeapon;
        }

        public override void ExitConditions()
        {
            Input.OnPrimarySkillDown -= OnPrimaryPressed;
            Input.OnSecondarySkillDown -= OnSecondaryPressed;
            Input.OnRopeDown -= CheckForRope;
            Input.OnDashDown -= CheckForAirDash;
            Input.OnJumpDown -= CheckForJump;
            Input.OnSubWeaponDown -= TransitionToSubWeapon;
        }

        public override void CheckConditions()
        {
            // Polled every check, so a button held from before entry still triggers the air
            // secondary action while the shield is usable, not only on a fresh press.
            if (Input.SecondarySkillPressed && Arsenal.CanUseShield) OnSecondaryPressed();
        }

        protected virtual void OnPrimaryPressed() {
            // Up plus primary counts as a sub-weapon throw when the combo setting is on, and takes
            // priority over the primary attack.
            if (Input.UpDirectionPressed && PlayerInputs.SubWeaponCombo)
            {
                TransitionToSubWeapon();
                return;
            }
            

            if (Blackboard.AirActionEnabled) Arsenal.TryAirPrimary();
        }

        private void TransitionToSubWeapon()
        {
            Arsenal.TryAirSubWeapon();
        }

        protected virtual void OnSecondaryPressed()
        {
            if (Blackboard.AirActionEnabled) Arsenal.TryAirSecondary();
        }

        private void CheckForRope()
        {
            if (Status.RopeAvailable && Controller.RopeController.HasRing)
            {
                // The ring is locked before switching, so the rope state starts attached to it.
                Controller.RopeController.LockRing();
                SwitchState<RopePS>();
            }
        }

        private void CheckForAirDash()
        {
            if (Blackboard.CanAirDash && Status.AirDashAvailable)
                SwitchState<AirDashPS>();
        }

        private void CheckForJump()
        {
            // A first jump needs the coyote-time key still buffered; a second jump needs the
            // SecondJump flag and double jump availability.
            var canFirstJump = Blackboard.FirstJump && FacilitatorBuffer.HasKey(Blackboard.CoyoteTimeKB);
            var canSecondJump = Blackboard.SecondJump && Status.DoubleJumpAvailable;

            // A press that cannot jump yet is stored under the TimeToRememberJump key for that
            // window instead of being dropped.
            if (canFirstJump || canSecondJump)
            {
                // Consuming the coyote key stops a later press from reusing the grace window.
                FacilitatorBuffer.RemoveKey(Blackboard.CoyoteTimeKB);
                SetJumpState();
            }
            else FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberJumpKB, ActionWindowSettings.TimeToRememberJump);
        }

        protected virtual void SetJumpState()
        {
            SwitchState<JumpPS>();
        }
       
    }
}
