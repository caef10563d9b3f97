/*
 * Falling while casting a ranged spell, either started in the fall or carried over from a spell
 * jump. It spawns the spell once the animation passes the throw frame and starts its cooldown,
 * unless the jump already cast it. It replaces the base input handling: dash and jump presses are
 * only buffered, then honoured once the spell window opens movement or dashing. Air actions stay
 * off until exit, and the animation end or landing leaves the state.
 */
using Eltato.Data;
using UnityEngine;
namespace Eltato.Player.States
{
    public class FallingRangeSpellPS : FallingPS
    {
        public override bool CombatState => true;

        int framesToThrow;
        bool throwed;
        /// <summary>
        /// True when the preceding spell jump had already cast, so this state must not cast again.
        /// </summary>
        bool airThrowed;
        RangedSpellWindow rangedSpellActionWindow;

        public override void EnterState()
        {
            base.EnterState();
            
            Blackboard.AirActionEnabled = false;
            throwed = false;
            airThrowed = false;
            allowFlip = false;


            rangedSpellActionWindow = ActionWindowSettings.RangedSpellWindow;
            Arsenal.SetSpellPivotPoint(this);

            // Continuing from a spell jump does not restart playback. If the jump had not cast
            // yet, the animation is set again and the cast still comes at FramesForSpellThrow. If
            // it had, throwed is set, so a further secondary press may start a new action.
            if (LastStateIs<JumpRangeSpellPS>())
            {
                var jump = (JumpRangeSpellPS)Controller.LastState;
                airThrowed = jump.throwed;

                if (!airThrowed)
                {
                    StartFallingAnimation();
                    framesToThrow = ActionWindowSettings.FramesForSpellThrow;
                    return;
                }

                throwed = true;
                return;
            }

            // A fresh cast plays the attack voice and restarts the animation from its beginning.
            SFX.AttackVoice();
            PlayAnimation();
            framesToThrow = ActionWindowSettings.FramesForSpellThrow;
        }

        protected override void StartFallingAnimation()
        {
            Animator.AirRangeSpell();
        }

        private void PlayAnimation()
        {
            Animator.ResetPlayback();
            Animator.AirRangeSpell();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!throwed && !airThrowed && Animator.PassedFrames(framesToThrow))
            {
                throwed = true;
                Arsenal.SpawnSpell();
                FacilitatorBuffer.SendToBuffer(Blackboard.RangedSpellCooldown, ActionWindowSettings.RangedSpellCooldown);
            }

        }

        /// <summary>
        /// A new secondary action is only allowed after this spell is out, and it skips the
        /// AirActionEnabled check because entry turned that flag off.
        /// </summary>
        protected override void OnSecondaryPressed()
        {
            if (!throwed) return;

            Arsenal.TryAirSecondary();
        }

        /// <summary>
        /// Only dash and jump are subscribed, so primary, rope and sub-weapon presses from the base
        /// are not handled here.
        /// </summary>
        public override void EnterConditions()
        {
            Input.OnDashDown += CheckDash;
            Input.OnJumpDown += CheckJump;
        }

        public override void ExitConditions()
        {
            Input.OnDashDown -= CheckDash;
            Input.OnJumpDown -= CheckJump;
        }


        void CheckDash()
        {
            // Set Dash key because there is too many frames waiting
            // for open dash movement when attack in the air
            FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberDashDuringAttack, ActionWindowSettings.TimeToRememberActionDuringAttack);
        }

        void CheckJump()
        {
            // Set jump key because there is too many frames waiting
            // for open jump movement when attack in the air
            FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberJumpDuringAttack, ActionWindowSettings.TimeToRememberActionDuringAttack);
        }

        public override void CheckConditions()
        {
            // Normal falling conditions
            if (Animator.State == AnimatorState.Standard) SwitchState<FallingPS>();

            if (Physics.CheckAirToGround())
            {
                VFX.SetActiveTrail(false);
                SwitchState<IdlePS>();
            }

            // Conditions specific for the jump state
            var isPassedFramesForMovement = Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenMovement);
            var canSecondJump = Blackboard.SecondJump && Status.DoubleJumpAvailable;

            // A buffered jump is consumed only when the movement window has opened and a second
            // jump is available; otherwise the key stays until it expires.
            if (isPassedFramesForMovement && canSecondJump)
            {
                if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberJumpDuringAttack))
                {
                    SwitchState<JumpPS>();
                    FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberJumpDuringAttack);
                }
            }

            // Conditions specific for the dash state
            var canDashDuring = Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenDash);
            var canAirDash = Blackboard.CanAirDash && Status.AirDashAvailable;
            if (canDashDuring && canAirDash)
            {
                if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberDashDuringAttack))
                {
                    FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberDashDuringAttack);

                    // The dash key is consumed even without horizontal input, but the dash only
                    // happens while a direction is held, after turning to face it.
                    if (Input.HorizontalDirectionPressed)
                    {
                        var hor = Input.Direction.x;
                        Physics.UpdateFlip(hor);
                        SwitchState<AirDashPS>();
                    }
                }

            }
        }

        public override void ExitState()
        {
            // Restores the air actions disabled on entry before the normal falling cleanup.
            Blackboard.AirActionEnabled = true;
            base.ExitState();
        }
    }
}
