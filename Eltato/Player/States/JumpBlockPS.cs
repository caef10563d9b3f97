/*
 * Jump with the shield raised. It builds on the normal jump but disables air actions, turns on
 * shielding and fixes facing. Releasing the button or running out of stamina drops to plain
 * falling, while the normal end of the rise goes to falling block. The shield state is only
 * cleared when the next state is not falling block.
 */
namespace Eltato.Player.States
{
    public class JumpBlockPS : JumpPS
    {
        public override bool CombatState => true;

        public override void EnterState()
        {
            // When entered from another jump state, the jump impulse is not applied again, so
            // blocking mid-rise keeps the current arc.
            if (!LastStateIs<JumpPS>()) base.EnterState();

            Blackboard.AirActionEnabled = false;
            Status.IsShielded = true;
            Blackboard.Blocking = true;
            allowFlip = false;
            Arsenal.SetShieldPivot(this);
            Arsenal.SetActiveShield(true);
            PlayJumpAnimation();
        }

        protected override void PlayJumpAnimation()
        {
            // Blocking carried over from the ground shows the held pose instead of the raise
            // animation.
            if (LastStateIs<StandBlockPS>())
            {
                Animator.AirBlock();
                return;
            }

            Animator.AirBlockStart();
        }

        protected override void SetJumpState()
        {
            SwitchState<JumpBlockPS>();
        }

        public override void CheckConditions()
        {
            base.CheckConditions();

            if (!Status.HasStamina || !Input.SecondarySkillPressed)
            {
                SwitchState<FallingPS>();
                return;
            }
        }

        public override void ExitState()
        {
            // Falling block keeps the shield up, so shielding is only turned off for any other
            // next state.
            if (!NextStateIs<FallingBlockPS>())
            {
                Status.IsShielded = false;
                Blackboard.Blocking = false;
                Blackboard.AirActionEnabled = true;
                Arsenal.SetActiveShield(false);
            }
        }

        protected override void TransitionToFalling()
        {
            SwitchState<FallingBlockPS>();
        }
    }
}
