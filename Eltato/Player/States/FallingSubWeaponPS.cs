/*
 * Falling during a sub-weapon throw, either started in the fall or carried over from a sub-weapon
 * jump. The animation follows the weapon's oblique or frontal type. The throw happens once the
 * animation passes the release frame and starts the weapon's cooldown. Air actions are off until
 * exit, and the primary button only works after the throw. The end of the animation returns to
 * falling, and landing switches to the standing sub-weapon state.
 */
using Eltato.Data;
namespace Eltato.Player.States
{
    public class FallingSubWeaponPS : FallingPS
    {
        public override bool CombatState => true;

        int framesToThrow;
        public bool throwed;
        bool airThrowed;

        public override void EnterState()
        {
            base.EnterState();

            Blackboard.AirActionEnabled = false;
            throwed = false;
            airThrowed = false;
            allowFlip = false;

            // From a sub-weapon jump, airThrowed copies whether the jump already threw; if it did,
            // throwed is set so no second throw happens and the primary button works.
            if (LastStateIs<JumpSubWeaponPS>())
            {
                var jump = (JumpSubWeaponPS)Controller.LastState;
                airThrowed = jump.throwed;
                if (!airThrowed)
                {
                    StartFallingAnimation();
                    // The release frame here comes from FramesForSpellThrow for both weapon types.
                    framesToThrow = ActionWindowSettings.FramesForSpellThrow;
                    return;
                }

                throwed = true;

                return;
            }

            

            PlayAnimation();
            framesToThrow = ActionWindowSettings.FramesForSpellThrow;
        }

        protected override void StartFallingAnimation()
        {
            // A weapon of neither type plays no animation.
            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.ObliqueThrow)
            {
                Animator.AirObliqueThrow();
                return;
            }

            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.FrontThrow)
            {
                Animator.AirFrontalThrow();
                return;
            }
        }

        private void PlayAnimation()
        {
            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.ObliqueThrow)
            {
                PlayObliqueThrow();
                return;
            }

            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.FrontThrow)
            {
                PlayFrontalThrow();
                return;
            }
        }

        void PlayObliqueThrow() { 
            Animator.ResetPlayback();
            Animator.AirObliqueThrow();
        }

        void PlayFrontalThrow()
        {
            Animator.ResetPlayback();
            Animator.AirFrontalThrow();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!throwed && !airThrowed && Animator.PassedFrames(framesToThrow))
            {
                throwed = true;
                Arsenal.ThrowSubWeapon();

                // The cooldown is only buffered if a sub-weapon is still equipped after the throw.
                if (Arsenal.SubWeapon != null)
                {
                    FacilitatorBuffer.SendToBuffer(Blackboard.SubWeaponCooldown, Arsenal.SubWeapon.SubWeaponCooldown);
                }
            }

        }

        protected override void OnPrimaryPressed()
        {
            // Primary presses are ignored until the throw has happened.
            if (!throwed) return;
            base.OnPrimaryPressed();
        }

        public override void CheckConditions()
        {
            if (Animator.State == AnimatorState.Standard)
            {
                SwitchState<FallingPS>();
                return;
            }

            if (Physics.CheckAirToGround())
            {
                VFX.SetActiveTrail(false);
                SwitchState<StandSubWeaponPS>();
            }
        }

        public override void ExitState()
        {
            Blackboard.AirActionEnabled = true;
            base.ExitState();
        }
    }
}
