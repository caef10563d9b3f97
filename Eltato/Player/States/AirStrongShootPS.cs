/*
 * Charged arrow shot in the air. On entry it spawns an arrow, plays the strong-shoot animation and
 * sets air gravity. Once the animation passes FramesForStrongShoot it fires the arrow and starts
 * the cooldown. It moves horizontally with input, with no fall cap and no flip. When the animation
 * ends or ground is reached, it returns to falling or to a grounded state, and picks a continued
 * shooting state if primary is still held.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.States
{
    public class AirStrongShootPS : PlayerState
    {
        /// <summary>
        /// Stops the arrow from being fired twice; reset on entry.
        /// </summary>
        bool arrowAlreadyShot = false;
        public override void EnterState()
        {
            arrowAlreadyShot = false;
            Arsenal.SetWeaponPivot(this);
            Animator.StrongShoot();
            Arsenal.SpawnArrow();
            SFX.StrongShoot();

            Physics.SetGravityScale(PhysicsSettings.AirGravity);
        }

        public override void UpdateState()
        {
            var hor = Input.Direction.x;
            var velocity = new Vector2(hor * PhysicsSettings.AirMoveVelocity, Physics.Velocity.y);

            Physics.SetVelocity(velocity);
            if (Animator.PassedFrames(GameSettings.Player.ActionWindow.FramesForStrongShoot) && !arrowAlreadyShot)
            {
                ShootArrow();
            }
        }

        void ShootArrow()
        {
            Arsenal.ShootArrow(true);
            FacilitatorBuffer.SendToBuffer(Blackboard.RangedShootStrongCooldown, ActionWindowSettings.RangedShootStrongCooldown);
            arrowAlreadyShot = true;
        }

        public override void CheckConditions()
        {
            if (Animator.State == AnimatorState.Standard)
            {
                if (Input.PrimarySkillPressed) SwitchState<AirRangeShootFallPS>();
                else SwitchState<FallingPS>();
                return;
            }

            if (Physics.CheckGround())
            {
                if (Input.PrimarySkillPressed) SwitchState<StandRangeShootPS>();
                else SwitchState<IdlePS>();
            }

        }

        public override void ExitConditions()
        {
            // An early exit still fires the spawned arrow and starts its cooldown.
            if (!arrowAlreadyShot) ShootArrow();

            base.ExitConditions();
        }

    }
}
