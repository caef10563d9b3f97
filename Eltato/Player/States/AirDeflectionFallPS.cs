/*
 * A falling variant that follows an air deflection. It keeps the deflection animation running
 * until the animator returns to its standard state, then hands over to plain FallingPS. When it is
 * entered straight from AirDeflectionJumpPS, it skips the layer change, sound and animation.
 */
namespace Eltato.Player.States
{
    public class AirDeflectionFallPS : FallingPS
    {
        private bool deflected;

        public override void EnterState()
        {
            // Assigned before base.EnterState so the overrides below read this entry's value.
            deflected = LastStateIs<AirDeflectionJumpPS>();
            base.EnterState();
            if (!deflected)
            {
                Physics.PlayerInvincibleLayer();
                SFX.Deflection();
            }
        }

        protected override void StartFallingAnimation()
        {
            if (!deflected)
            {
                Animator.AirDeflection();
            }
        }

        public override void CheckConditions()
        {
            if (Animator.State == AnimatorState.Standard)
            {
                SwitchState<FallingPS>();
            }
            else
            {
                base.CheckConditions();
            }
        }

        /// <summary>
        /// Empty, so the secondary skill can't be used mid-deflection.
        /// </summary>
        protected override void OnSecondaryPressed()
        {
        }

        public override void ExitState()
        {
            base.ExitState();
            // Leaves the invincible layer in place while invincibility time is running, so ending
            // this state doesn't cut that time short.
            if (!Blackboard.OnInvincibleTime)
            {
                Physics.PlayerDefaultLayer();
            }
        }
    }
}
