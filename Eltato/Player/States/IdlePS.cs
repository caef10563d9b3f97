/*
 * Standing rest state. It chooses a landing, crouch-out, run-stop or plain idle animation from the
 * previous state, and sends dash presses to a directional dash or an in-place dodge. Horizontal
 * input starts a run and down starts a crouch. On exit the attack-combo key is cleared unless the
 * next state continues a combo.
 */
using UnityEngine;
using Eltato.Player.States;

namespace Eltato.Player.States
{
    public class IdlePS : GroundSPS
    {
        public override void EnterState()
        {
            base.EnterState();

            Physics.FullFriction();

            PlayAnimation();
        }

        private void PlayAnimation()
        {
            if (LastStateIs<FallingPS>())
            {
                // Falling speeds are negative, so the hard landing needs a speed past the negated
                // threshold. With HardFallingVelocity 12, a fall at -15 gives -15 < -12 and lands
                // hard, while -8 lands soft.
                if (Blackboard.BiggerFallingVelocity < -VisualSettings.HardFallingVelocity)
                    Animator.LandingHard();
                else Animator.LandingSoft();
            }
            else if (LastStateIs<DodgePS>())
                Animator.LandingHard();
            else if (LastStateIs<CrouchedSPS>())
                Animator.CrouchEnd();
            else if (LastStateIs<RunPS>() && Blackboard.RunningTime > VisualSettings.RunningStopTime)
                Animator.RunStop();
            else Animator.Idle();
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

            // Clearing AttackSequenceKB ends a combo unless the next state is a standing attack or
            // short spell that continues it.
            if (!NextStateIs<StandMeleeAttackPS>() && !NextStateIs<StandShortSpellPS>())
                Controller.FacilitatorBuffer.RemoveKey(Blackboard.AttackSequenceKB);
        }

        private void CheckDodgeTransition()
        {
            // With no stamina the dash press is ignored. A held direction dashes, and otherwise
            // the hero dodges in place.
            if (Status.HasStamina)
            {
                if (Input.HorizontalDirectionPressed)
                {
                    SwitchState<GroundDashPS>();
                }
                else SwitchState<DodgePS>();
            }
        }

        public override void CheckConditions()
        {
            base.CheckConditions();

            if (Input.HorizontalDirectionPressed)
                SwitchState<RunPS>();

            if (Input.DownDirectionPressed)
                SwitchState<CrouchedIdlePS>();
        }
    }
}
