/*
 * Falling while holding the shield. It runs the normal falling setup, then turns on shielding,
 * blocking and the shield object, disables air actions and fixes facing. Releasing the button or
 * running out of stamina returns to plain falling, and landing hands off to standing block. The
 * shield state is kept only when the next state is a ground block state.
 */
namespace Eltato.Player.States
{
    public class FallingBlockPS : FallingPS
    {

        public override void EnterState()
        {
            base.EnterState();
            
            Blackboard.AirActionEnabled = false;
            Status.IsShielded = true;
            Blackboard.Blocking = true;
            allowFlip = false;
            Arsenal.SetShieldPivot(this);
            Arsenal.SetActiveShield(true);
        }

        void PlayAnimations()
        {
            // Coming from a block jump the shield is already raised, so the hold animation plays
            // instead of the start animation.
            if (LastStateIs<JumpBlockPS>())
            {
                Animator.AirBlock();
                return;
            }

            Animator.AirBlockStart();
        }

        public override void CheckConditions()
        {
            if (!Input.SecondarySkillPressed)
            {
                SwitchState<FallingPS>();
                return;
            }


            if (Physics.CheckAirToGround())
            {
                VFX.SetActiveTrail(false);
                SwitchState<StandBlockPS>();
            }

            if (!Status.HasStamina)
            {
                SwitchState<FallingPS>();
            }

        }

        public override void ExitState()
        {
            // Ground block states take over the shielding, so it is only cleared when leaving to
            // any other state.
            if (!NextStateIs<CrouchBlockPS>() && !NextStateIs<StandBlockPS>())
            {
                Status.IsShielded = false;
                Blackboard.Blocking = false;
                Blackboard.AirActionEnabled = true;
                
                
                Arsenal.SetActiveShield(false);
            }

            base.ExitState();
        }

        /// <summary>
        /// Jumping while blocking keeps the shield up.
        /// </summary>
        protected override void SetJumpState()
        {
            SwitchState<JumpBlockPS>();
        }

        protected override void StartFallingAnimation()
        {
            PlayAnimations();
        }
    }
}
