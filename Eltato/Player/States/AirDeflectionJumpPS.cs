/*
 * A jump variant used for an air deflection. It disables air actions, moves the player to the
 * invincible layer and plays the deflection sound and animation. When the jump would fall, it
 * continues into AirDeflectionFallPS instead of FallingPS.
 */
namespace Eltato.Player.States
{
    public class AirDeflectionJumpPS : JumpPS
    {
        public override void EnterState()
        {
            // Coming from a normal JumpPS, the jump's own entry has already run, so it isn't
            // repeated.
            if (!LastStateIs<JumpPS>())
            {
                base.EnterState();
            }

            Blackboard.AirActionEnabled = false;
            Physics.PlayerInvincibleLayer();
            SFX.Deflection();
            PlayAnimation();
        }

        public void PlayAnimation()
        {
            Animator.AirDeflection();
        }

        public override void ExitState()
        {
            base.ExitState();
            Blackboard.AirActionEnabled = true;
            if (!Blackboard.OnInvincibleTime)
            {
                Physics.PlayerDefaultLayer();
            }
        }

        /// <summary>
        /// Empty, so the secondary skill is blocked while deflecting.
        /// </summary>
        protected override void OnSecondaryPressed()
        {
        }

        protected override void TransitionToFalling()
        {
            SwitchState<AirDeflectionFallPS>();
        }
    }
}
