/*
 * Crouched melee swing. It times the weapon hitbox by animation frames from the current weapon
 * class's window and buffers presses so they can chain. EnterState does not call the base entry,
 * and EnterConditions subscribes only this state's own handlers. Jump, rope and the crouched dash
 * inputs from the base classes are therefore not active during the swing. CheckConditions opens,
 * in order, a follow-up standing attack, a cancel into a run, a crouched secondary, and finally
 * the return to CrouchedIdlePS when the animation ends.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.States
{
    public class CrouchMeleeAttackPS : CrouchedSPS
    { 
        /// <summary>
        /// Frame marks for the first attack of the weapon class: hitbox start and end, movement and
        /// secondary-skill openings.
        /// </summary>
        private BasicActionsWindow actionWindow;

        /// <summary>
        /// How long the AttackSequenceKB entry lives when chaining into StandMeleeAttackPS.
        /// </summary>
        private float attackMaxTime;
        /// <summary>
        /// Frame count the animation must pass before a buffered attack can chain.
        /// </summary>
        private int attackMinFrames;

        public override bool CombatState => true;

        private HitBoxState HitBoxState => Arsenal.HitBoxState;

        public override void EnterState()
        {
            // Cleared on entry. Any crouched state sets it again when entered.
            Blackboard.CrouchActionEnabled = false;

            SFX.AttackVoice();
            SFX.MeleeSFX(Arsenal.CurrentClass, 0);
            PlayAnimation();
            SetAttackWindow();

            Arsenal.SetWeaponPivot(this);
        }

        private void PlayAnimation()
        {
            // Flails use the heavy crouch animation, and every other class uses the light one.
            if (Arsenal.CurrentClass is WeaponClass.HeavyMelee)
                Animator.CrouchHeavyAttack();
            else Animator.CrouchLightAttack();
        }

        private void SetAttackWindow()
        {
            var window = Arsenal.GetWindowFromWeaponClass();

            SetActionWindow(window.FirstAttackActionsWindow, window.FramesToOpenSecondAttack, window.TimeToCloseSecondAttack);
        }

        /// <summary>
        /// The defaults only apply when an argument is left out. SetAttackWindow always passes all
        /// three.
        /// </summary>
        private void SetActionWindow(BasicActionsWindow window, int openAttackFrames = int.MaxValue, float closedAttackTime = 0)
        {
            actionWindow = window;
            attackMinFrames = openAttackFrames;
            attackMaxTime = closedAttackTime;
        }

        public override void UpdateState()
        {
            base.UpdateState();

            // Hitbox moves one way through Ready, Attacking, then WaitingNewState. For example,
            // with FramesWithHitBox = (3, 6) it goes live once frame 3 has passed and closes once
            // frame 6 has passed, and the check runs once per update.
            if (HitBoxState == HitBoxState.Ready)
            {
                if (Animator.PassedFrames(actionWindow.FramesWithHitBox.x))
                    Arsenal.SetActiveHitBox(HitBoxState.Attacking);
            }
            else if (HitBoxState == HitBoxState.Attacking)
            {
                if (Animator.PassedFrames(actionWindow.FramesWithHitBox.y))
                    Arsenal.SetActiveHitBox(HitBoxState.WaitingNewState);
            }
        }

        public override void ExitState()
        {
            base.ExitState();
            // Resets the shared hitbox state so the next attack starts from Ready.
            Arsenal.SetActiveHitBox(HitBoxState.Ready);
        }

        public override void EnterConditions()
        {
            Input.OnPrimarySkillDown += CheckAttack;
            Input.OnSecondarySkillDown += CheckSecondary;
        }

        public override void ExitConditions()
        {
            Input.OnPrimarySkillDown -= CheckAttack;
            Input.OnSecondarySkillDown -= CheckSecondary;
        }

        /// <summary>
        /// Presses are stored for TimeToRememberAttack, so an early press still chains once the
        /// window opens.
        /// </summary>
        private void CheckAttack() => FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberAttack, ActionWindowSettings.TimeToRememberAttack);

        private void CheckSecondary()
        {
            // Only bows and shields buffer a secondary, under different keys. Other classes ignore
            // the press here.
            if (Arsenal.CurrentClass == WeaponClass.Range)
                FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberRangedSpell,
                    ActionWindowSettings.TimeToRememberSecondarySkill);
            else if (Arsenal.CurrentClass == WeaponClass.LightMelee) 
                FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberDeflect,
                    ActionWindowSettings.TimeToRememberSecondarySkill);
        }

        public override void CheckConditions()
        {
            // Chains into a standing attack only when down is released. The sequence key tells the
            // standing attack it is part of a combo, and the consumed press key cannot fire twice.
            if (Animator.PassedFrames(attackMinFrames) && !Input.DownDirectionPressed && FacilitatorBuffer.HasKey(Blackboard.TimeToRememberAttack))
            {
                FacilitatorBuffer.SendToBuffer(Blackboard.AttackSequenceKB, attackMaxTime);
                FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberAttack);
                SwitchState<StandMeleeAttackPS>();
                return;
            }

            //Transition to run
            if (Animator.PassedFrames(actionWindow.FramesToOpenMovement) && Input.HorizontalDirectionPressed && !Input.DownDirectionPressed)
            {
                SwitchState<RunPS>();
                return;
            }

            if (Animator.PassedFrames(actionWindow.FramesToOpenSecondarySkill))
            {
                // A held shield, or a buffered deflect or ranged-spell press, triggers the
                // crouched secondary once this window opens.
                if(Arsenal.CanUseShield && Input.SecondarySkillPressed)
                    Arsenal.TryCrouchSecondary();
                
                if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberDeflect))
                    Arsenal.TryCrouchSecondary();
                
                if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberRangedSpell))   
                    Arsenal.TryCrouchSecondary();
            }

            // When the animation ends off the ground no switch is made here.
            if(Animator.State == AnimatorState.Standard)
            {
                if (Physics.CheckGround())
                {
                    SwitchState<CrouchedIdlePS>();
                    return;
                }
            }
        }
    }
}
