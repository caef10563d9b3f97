/*
 * Crouched spell cast. It spawns the spell once after a fixed number of animation frames and
 * starts its cooldown, then lets buffered attacks, repeated casts, movement or the animation end
 * decide the next state. EnterConditions replaces the base subscriptions with only the secondary
 * and attack handlers, so jump, rope and dash inputs are not wired here. Standing or crouched
 * variants of the follow-ups are chosen by whether down is held at that moment.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.States
{
    public class CrouchRangeSpellPS : CrouchedSPS
    {
        private int framesToThrow;

        private RangedSpellWindow rangedSpellActionWindow;

        /// <summary>
        /// Guards the single spawn and unlocks chaining another cast.
        /// </summary>
        private bool throwed;

        public override bool CombatState => true;

        public override void EnterState()
        {
            base.EnterState();

            throwed = false;

            Arsenal.SetSpellPivotPoint(this);

            framesToThrow = ActionWindowSettings.FramesForSpellThrow;
            rangedSpellActionWindow = ActionWindowSettings.RangedSpellWindow;

            SFX.AttackVoice();
            PlayAnimation();
        }

        private void PlayAnimation()
        {
            // Resets playback so the frame checks count from this cast, including a cast that
            // follows another.
            Animator.ResetPlayback();
            Animator.CrouchRangeSpell();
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

        public override void EnterConditions()
        {
            Input.OnSecondarySkillDown += OnSecondaryPressed;
            Input.OnPrimarySkillDown += CheckAttack;
        }

        public override void ExitConditions()
        {
            Input.OnSecondarySkillDown -= OnSecondaryPressed;
            Input.OnPrimarySkillDown -= CheckAttack;
        }

        private void CheckAttack()
        {
            FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberAttack, ActionWindowSettings.TimeToRememberAttack);
        }

        /// <summary>
        /// Before the spell leaves, a second press is ignored. After it leaves, the press starts a
        /// crouched or standing cast depending on down.
        /// </summary>
        protected override void OnSecondaryPressed()
        {
            if (throwed)
            {
                if (Input.DownDirectionPressed)
                    Arsenal.TryCrouchSecondary();
                else Arsenal.TryStandSecondary();
            }
        }

        public override void CheckConditions()
        {
            // A buffered attack only counts once FramesToOpenPrimary has passed. The press key is
            // removed after the switch request so it is not used again.
            if (Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenPrimary) && FacilitatorBuffer.HasKey(Blackboard.TimeToRememberAttack))
            {
                if (Input.DownDirectionPressed)
                    SwitchState<CrouchMeleeAttackPS>();
                else SwitchState<StandMeleeAttackPS>();

                FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberAttack);
                return;
            }

            //Transition to run
            if (Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenMovement) && Input.DirectionalPressed && !Input.DownDirectionPressed)
                SwitchState<RunPS>();
            else if (Animator.State == AnimatorState.Standard)
            {
                if (Input.DownDirectionPressed)
                    SwitchState<CrouchedIdlePS>();
                else SwitchState<IdlePS>();
            }
        }
    }
}
