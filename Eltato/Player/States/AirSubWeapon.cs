/*
 * Air sub-weapon throw. It picks an oblique or frontal animation and a release frame from the
 * equipped sub-weapon, throws once the animation reaches that frame, and falls when the animation
 * ends. It overrides UpdateState without calling the base, so air movement is not applied during
 * the throw.
 */
using Eltato.Data;
namespace Eltato.Player.States
{
    public class AirSubWeapon : AirSPS
    {
        int framesToThrow;
        bool throwed;

        public override void EnterState()
        {
            throwed = false;

            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.ObliqueThrow)
            {
                Animator.AirObliqueThrow();
                framesToThrow = ActionWindowSettings.FramesForObliqueThrow;
                return;
            }

            if (Arsenal.SubWeapon.AnimationType == SubWeaponType.FrontThrow)
            {
                Animator.AirFrontalThrow();
                framesToThrow = ActionWindowSettings.FramesForFrontThrow;
            }
        }

        public override void UpdateState()
        {
            if (!throwed && Animator.PassedFrames(framesToThrow))
            {
                throwed = true;
                Arsenal.ThrowSubWeapon();
            }

        }

        public override void CheckConditions()
        {
            if (Animator.State == AnimatorState.Standard) SwitchState<FallingPS>();
        }

    }
}
