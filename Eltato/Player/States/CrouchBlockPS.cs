/*
 * Holds the shield while crouched, draining stamina through Status.IsShielded, and keeps the
 * shield object alive when moving between block states so it is not switched off and back on.
 * Releasing secondary or running out of stamina ends the block and drops to CrouchedIdlePS.
 * Releasing down hands over to StandBlockPS, and losing the ground hands over to FallingBlockPS.
 */
using Eltato.Player.States;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.States
{
    public class CrouchBlockPS : CrouchedSPS
    {
        public override bool CombatState => true;

        public override void EnterState()
        {
            base.EnterState();

            // Coming from a standing block skips the raise animation, because the shield is
            // already up.
            if (LastStateIs<StandBlockPS>())
            {
                Animator.CrouchBlock();
            }
            else
            {
                Animator.CrouchBlockStart();
            }

            Blackboard.Blocking = true;

            Status.IsShielded = true;

            Arsenal.SetShieldPivot(this);
            Arsenal.SetActiveShield(true);
        }

        public override void CheckConditions()
        {
            // Releasing the shield is checked first and returns, so it wins over the other exits.
            if (!Input.SecondarySkillPressed)
            {
                SwitchState<CrouchedIdlePS>();
                return;
            }

            if(!Input.DownDirectionPressed)
            {
                SwitchState<StandBlockPS>();
            }

            if (!Status.HasStamina) SwitchState<CrouchedIdlePS>();

            if (!Physics.CheckGround()) SwitchState<FallingBlockPS>();
        }

        public override void ExitState()
        {
            Status.IsShielded = false;
            Blackboard.Blocking = false;

            // The shield stays active only when the next state is another block state, which takes
            // over the pivot and the shielded flag.
            if(!NextStateIs<StandBlockPS>() && !NextStateIs<JumpBlockPS>() && !NextStateIs<FallingBlockPS>())
               Arsenal.SetActiveShield(false);
            base.ExitState();
        }
    }
}
