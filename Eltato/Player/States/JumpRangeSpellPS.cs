/*
 * Spell cast during the rising part of a jump. It keeps jump physics, disables air actions and
 * flipping, and spawns the spell once the animation passes FramesForSpellThrow, starting its
 * cooldown. Like the falling spell state, it only buffers dash and jump presses and acts on them
 * when the spell window opens. When the rise ends it hands over to the falling spell state, which
 * reads throwed so it does not cast again.
 */
using Eltato.Data;
using UnityEngine;
namespace Eltato.Player.States
{
    public class JumpRangeSpellPS : JumpPS
    {
        public override bool CombatState => true;

        int framesToThrow;
        /// <summary>
        /// Public so the falling spell state can read whether the cast already happened.
        /// </summary>
        public bool throwed;
        RangedSpellWindow rangedSpellActionWindow;

        public override void EnterState()
        {
            // A cast from another jump state keeps the current rise instead of applying a new jump
            // impulse.
            if (!LastStateIs<JumpPS>()) base.EnterState();

            Blackboard.AirActionEnabled = false;
            throwed = false;
            allowFlip = false;
            Arsenal.SetSpellPivotPoint(this);
            framesToThrow = ActionWindowSettings.FramesForSpellThrow;
            rangedSpellActionWindow = ActionWindowSettings.RangedSpellWindow;
            SFX.AttackVoice();

            PlayAnimation();
        }

        private void PlayAnimation()
        {
            // Restarting playback makes the frame windows count from this cast.
            Animator.ResetPlayback();
            Animator.AirRangeSpell();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!throwed && Animator.PassedFrames(framesToThrow))
            {
                throwed = true;
                Arsenal.SpawnSpell();
                FacilitatorBuffer.SendToBuffer(Blackboard.RangedSpellCooldown, ActionWindowSettings.RangedSpellCooldown);
            }

        }

        /// <summary>
        /// A further secondary action waits until the spell is out.
        /// </summary>
        protected override void OnSecondaryPressed()
        {
            if (!throwed) return;

            Arsenal.TryAirSecondary();
        }

        /// <summary>
        /// Replaces the base subscriptions, so only dash and jump are listened to.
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
            base.CheckConditions();

            // Conditions specific for the jump state
            var isPassedFramesForMovement = Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenMovement);
            var canSecondJump = Blackboard.SecondJump && Status.DoubleJumpAvailable;

            // The buffered jump key stays until both the movement window has opened and a second
            // jump is available.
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

                    // The dash key is consumed even if no direction is held; only a held direction
                    // turns it into a dash facing that way.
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
            // Re-enables the air actions turned off on entry.
            Blackboard.AirActionEnabled = true;
        }

        protected override void TransitionToFalling()
        {
            SwitchState<FallingRangeSpellPS>();
        }
    }
}
