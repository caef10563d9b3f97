/*
 * Base for ground special moves: a combat state with no input handlers that returns to IdlePS once
 * the animator is back in its standard state, unless a subclass replaces CheckConditions.
 */
namespace Eltato.Player.States
{
    public abstract class SpecialMoveSPS : GroundSPS
    {
        public override bool CombatState => true;

        public override void CheckConditions()
        {
            base.CheckConditions();
            if (Animator.State == AnimatorState.Standard)
            {
                SwitchState<IdlePS>();
            }
        }

        public override void EnterConditions() {}
        public override void ExitConditions() {}
    }
}
