/*
 * Moves the hero along the ground at a fixed dash speed with gravity switched off, for a set time,
 * then hands control to blocking, idle or falling. EnterConditions starts the timer and subscribes
 * the input handlers, and ExitConditions removes them. CheckConditions advances the timer once per
 * step, and the timer's OnCompleted event picks the next state. The attack, sub-weapon and jump
 * handlers check for ground at the moment of the press, so a dash that has run off a ledge uses
 * the air variants. Gravity is not restored on exit; ground states reset it on entry because this
 * state is not a GroundSPS.
 */
using Eltato.Inputs;
using Eltato.Player.States;
using Eltato.Shared;
using UnityEngine;


namespace Eltato.Player.States
{
    public class GroundDashPS : PlayerState
    {
        /// <summary>
        /// Restarted in EnterConditions on every entry, so each dash lasts the full
        /// GroundDashDuration. It only advances when CheckConditions calls FixedTick.
        /// </summary>
        private readonly Timer dashTimer = new();

        /// <summary>
        /// Allows a single flip per dash: the facing is taken from input once the dash animation
        /// reaches PlayingRequest, and stays fixed after that.
        /// </summary>
        private bool canFlip;

        public override void EnterState()
        {
            canFlip = true;

            Status.OnDashStart();
            Status.TriggerAllEquipmentSpecialEffect(Data.EffectTrigger.Dash);

            // Zero gravity keeps the dash level even if the ground ends under it.
            Physics.SetGravityScale(0f);

            Animator.DashStart();
            VFX.SetActiveTrail(true);
            VFX.GroundDash();
            SFX.GroundDash();
            Physics.EnableBoxInFront();
        }

        public override void UpdateState()
        {
            if (canFlip && Animator.State == AnimatorState.PlayingRequest)
            {
                var direction = Input.Direction.x;

                Physics.UpdateFlip(direction);

                canFlip = false;
            }

            // Runs every update after the one-time flip, so the velocity follows whatever
            // direction was settled on; input held later does not steer the dash.
            Physics.SetGroundDashVelocity(Physics.Direction, PhysicsSettings.GroundDashVelocity, true);
        }

        public override void ExitState()
        {
            Status.FinishAllEquipmentSpecialEffect(Data.EffectTrigger.Dash);

            // Stops the dash speed from carrying into the next state.
            Physics.SetVelocity(Vector2.zero);

            VFX.SetActiveTrail(false);

            Physics.DisableLastBox();

            // Leaving the dash in the air sets the blend to 0, which is the air end of the 0 to 1
            // scale that ground states set back to 1.
            if (!Physics.CheckAirToGround()) 
                Animator.SetAirGroundBlend(0f);
        }

        public override void EnterConditions()
        {
            dashTimer.Set(PhysicsSettings.GroundDashDuration);
            // Subscribed after Set so the handler is attached to the timer's new run.
            // ExitConditions detaches it, so a dash that ends early never fires it later.
            dashTimer.OnCompleted += TransitionToRun;
            
            Input.OnPrimarySkillDown += CheckForPrimary;
            Input.OnSecondarySkillDown += CheckForSecondary;
            Input.OnJumpDown += CheckJump;
            Input.OnSubWeaponDown += TransitionToSubWeapon;
        }

        public override void ExitConditions()
        {
            dashTimer.OnCompleted -= TransitionToRun;
            
            Input.OnPrimarySkillDown -= CheckForPrimary;
            Input.OnSecondarySkillDown -= CheckForSecondary;
            Input.OnJumpDown -= CheckJump;
            Input.OnSubWeaponDown -= TransitionToSubWeapon;
        }

        public override void CheckConditions()
        {
            // Crouching takes priority and returns before the tick, so the timer does not advance
            // on the step the dash is cancelled.
            if (Input.DownDirectionPressed && Physics.CheckGround())
            {
                SwitchState<CrouchedIdlePS>();
                return;
            }

            dashTimer.FixedTick();
        }

        private void CheckForPrimary()
        {
            // Up plus primary counts as the sub-weapon combo only when PlayerInputs.SubWeaponCombo
            // is on. Otherwise the primary attack is tried.
            if (Input.UpDirectionPressed && PlayerInputs.SubWeaponCombo)
            {
                TransitionToSubWeapon();
                return;
            }

            if (Physics.CheckGround())
                Arsenal.TryStandPrimary();
            else Arsenal.TryAirPrimary();
        }

        private void CheckForSecondary()
        {
            if (Physics.CheckGround())
                Arsenal.TryStandSecondary();
            else Arsenal.TryAirSecondary();
        }

        private void CheckJump()
        {
            // On the ground any press jumps. In the air it only jumps when a double jump is
            // available, and FirstJump is cleared before JumpPS is entered.
            if (!Physics.CheckGround())
            {
                if (Status.DoubleJumpAvailable)
                {
                    Blackboard.FirstJump = false;
                    SwitchState<JumpPS>();
                }
            }
            else SwitchState<JumpPS>();
        }
        
        private void TransitionToSubWeapon()
        {
            if (Physics.CheckGround())
                Arsenal.TryStandSubWeapon();
            else Arsenal.TryAirSubWeapon();
        }

        /// <summary>
        /// Runs when the dash timer completes. A held secondary with a usable shield goes to
        /// StandBlockPS. Otherwise CheckAirToGround picks IdlePS when grounded and FallingPS when
        /// not.
        /// </summary>
        private void TransitionToRun()
        {
            if (Input.SecondarySkillPressed && Arsenal.CanUseShield)
            {
                SwitchState<StandBlockPS>();
            }
            else if (Physics.CheckAirToGround())
            {
                SwitchState<IdlePS>();
            }
            else SwitchState<FallingPS>();
        }
        
        public override void DrawGizmos() => Physics.DrawGizmos();
    }
}
