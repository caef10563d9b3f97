/*
 * Runs the player's air dash. Entry spends the dash, turns the player toward the input direction,
 * removes gravity and friction and starts the dash effects; every update then drives the body
 * along its facing at the configured dash speed. A timer armed in EnterConditions and ticked in
 * CheckConditions ends the dash after AirDashDuration by switching to FallingPS. Input events
 * subscribed for the state's lifetime can interrupt it with an air attack, a sub-weapon or a jump.
 */
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.States
{
    public class AirDashPS : PlayerState
    {
        private readonly Timer airDashTimer = new Timer();

        public override void EnterState()
        {
            // Clearing CanAirDash blocks a second dash in the same airtime; AirMeleeAttackPS
            // checks this flag before it allows a buffered dash.
            Blackboard.CanAirDash = false;
            Physics.UpdateFlip(Input.Direction.x);
            Status.OnDashStart();
            Status.TriggerAllEquipmentSpecialEffect(EffectTrigger.Dash);

            Physics.NoFriction();
            // Zero gravity keeps the dash path level for its whole duration.
            Physics.SetGravityScale(0);
            Animator.DashStart();
            VFX.SetActiveTrail(true);
            VFX.AirDash();
            SFX.AirDash();
        }

        public override void UpdateState()
        {
            // Velocity is re-applied every update, so the dash holds a constant speed along the
            // facing set on entry.
            Physics.SetAirDashVelocity(Physics.Direction, PhysicsSettings.AirDashVelocity);
        }

        public override void EnterConditions()
        {
            airDashTimer.Set(PhysicsSettings.AirDashDuration);
            airDashTimer.OnCompleted += TransitionToFalling;
            Input.OnPrimarySkillDown += CheckForPrimary;
            Input.OnSecondarySkillDown += CheckForSecondary;
            Input.OnJumpDown += CheckJump;
            Input.OnSubWeaponDown += TransitionToSubWeapon;
        }

        /// <summary>
        /// Every handler added in EnterConditions is removed here; a handler left subscribed would
        /// keep firing after the dash ended.
        /// </summary>
        public override void ExitConditions()
        {
            airDashTimer.OnCompleted -= TransitionToFalling;
            Input.OnPrimarySkillDown -= CheckForPrimary;
            Input.OnSecondarySkillDown -= CheckForSecondary;
            Input.OnJumpDown -= CheckJump;
            Input.OnSubWeaponDown -= TransitionToSubWeapon;
        }

        private void CheckForPrimary()
        {
            // Up plus primary counts as the sub-weapon command only when the SubWeaponCombo input
            // setting is on; otherwise primary is a normal air attack.
            if (Input.UpDirectionPressed && PlayerInputs.SubWeaponCombo)
            {
                TransitionToSubWeapon();
            }
            else
            {
                Arsenal.TryAirPrimary();
            }
        }

        private void TransitionToSubWeapon()
        {
            Arsenal.TryAirSubWeapon();
        }

        private void CheckForSecondary()
        {
            Arsenal.TryAirSecondary();
        }

        private void CheckJump()
        {
            bool FirstJump = Blackboard.FirstJump;
            // A second jump also needs the double jump to be available in Status; the first jump
            // needs only its blackboard flag.
            bool DoubleJump = Blackboard.SecondJump && Status.DoubleJumpAvailable;
            if (FirstJump || DoubleJump)
            {
                SwitchState<JumpPS>();
            }
        }

        public override void CheckConditions()
        {
            // The timer only advances here, so the dash length is counted in fixed ticks, and its
            // OnCompleted handler runs inside this call.
            airDashTimer.FixedTick();
        }

        public override void ExitState()
        {
            // Zeroing velocity stops the dash momentum from carrying into the next state.
            Physics.SetVelocity(Vector2.zero);
            Animator.SetAirGroundBlend(0);
            Status.FinishAllEquipmentSpecialEffect(EffectTrigger.Dash);
        }

        private void TransitionToFalling()
        {
            SwitchState<FallingPS>();
        }
    }
}
