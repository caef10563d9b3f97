/*
 * Sub-weapon throw during the rising part of a jump. It picks an oblique or frontal animation and
 * a release frame from the equipped weapon, throws once that frame passes and starts the weapon's
 * cooldown. When the rise ends it hands over to the falling sub-weapon state, which reads throwed
 * so it does not throw again.
 */
using Eltato.Data;
namespace Eltato.Player.States
{
    public class JumpSubWeaponPS : JumpPS
    {
        public override bool CombatState => true;

        int framesToThrow;
        public bool throwed;

        public override void EnterState()
        {
            // When entered from another jump state, the current rise continues without a new
            // impulse.
            if (!LastStateIs<JumpPS>()) base.EnterState();

            Blackboard.AirActionEnabled = false;
            throwed = false;
            allowFlip = false;

            // The release frame depends on the weapon type; a weapon of neither type plays nothing
            // here.
            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.ObliqueThrow)
            {
                PlayObliqueThrow();
                framesToThrow = ActionWindowSettings.FramesForObliqueThrow;
                return;
            }

            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.FrontThrow)
            {
                PlayFrontalThrow();
                framesToThrow = ActionWindowSettings.FramesForFrontThrow;
                return;
            }
        }

        private void PlayObliqueThrow()
        {
            Animator.ResetPlayback();
            Animator.AirObliqueThrow();
        }

        private void PlayFrontalThrow()
        {
            Animator.ResetPlayback();
            Animator.AirFrontalThrow();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!throwed && Animator.PassedFrames(framesToThrow))
            {
                throwed = true;
                Arsenal.ThrowSubWeapon();
                // The cooldown only starts if a weapon is still equipped after the throw.
                if (Arsenal.SubWeapon != null) FacilitatorBuffer.SendToBuffer(Blackboard.SubWeaponCooldown, Arsenal.SubWeapon.SubWeaponCooldown);
            }

        }

        protected override void OnPrimaryPressed()
        {
            // Primary input is ignored until the throw is out.
            if (!throwed) return;
            base.OnPrimaryPressed();
        }

        public override void ExitState()
        {
            Blackboard.AirActionEnabled = true;
        }

        protected override void TransitionToFalling()
        {
            SwitchState<FallingSubWeaponPS>();
        }
    }
}
