/*
 * Rising part of a jump. On entry it uses the first jump if FirstJump is set, otherwise the second
 * jump if available, and sets jump gravity and an upward velocity. The jump height varies: once
 * MinimumJumpHeight has been climbed, releasing jump ends the rise. The rise also ends when
 * vertical velocity turns negative. Subclasses override the animation, the double jump effects and
 * the falling target.
 */
using Eltato.Data;
using UnityEngine;
namespace Eltato.Player.States
{
    public class JumpPS : AirSPS
    {
        float playerStartHeight;
        bool minJumpApplied;
        private Vector2 PlayerPosition => Physics.Transform.position;
        float _jumpHeight;

        public override void EnterState()
        {
            base.EnterState();

            PlayJumpAnimation();
            
            allowFlip = true;
            _jumpHeight = 0f;
            // Each branch clears its own flag so the same jump cannot be used twice, and FirstJump
            // takes priority over the second jump.
            if (Blackboard.FirstJump)
            {
                Blackboard.FirstJump = false;
                _jumpHeight = PhysicsSettings.FirstJumpVelocity;
                SFX.Jump();
                if (LastStateIs<GroundSPS>()) VFX.Jump();
            }
            else if (Blackboard.SecondJump && Status.DoubleJumpAvailable)
            {
                SFX.DoubleJump();
                OnSecondJump();
                Blackboard.SecondJump = false;
                _jumpHeight = PhysicsSettings.SecondJumpVelocity;
            }
            else
                return;

            // Reached only when a jump was used; with neither available, velocity and gravity are
            // left as they were. The start height is taken here for the minimum-height check.
            minJumpApplied = false;
            playerStartHeight = PlayerPosition.y;

            Physics.SetGravityScale(PhysicsSettings.JumpGravity);
            Physics.SetVelocityY(_jumpHeight);
        }

        protected virtual void PlayJumpAnimation()
        {
            if (Input.HorizontalDirectionPressed)
            {
                Animator.JumpForward();
                return;
            }

            Animator.JumpUp();
        }

        protected virtual void OnSecondJump()
        {
            VFX.SetActiveTrail(true);
            VFX.DoubleJumpDust();
        }

        public override void CheckConditions()
        {
            base.CheckConditions();
            ApplyMinJump();

            bool releaseJump = !Input.JumpPressed && minJumpApplied;
            // Ground contact only counts after the minimum height, so the take-off frame does not
            // end the jump.
            bool reachedUpperPoint = (Physics.Velocity.y < 0) ||
                (Physics.CheckAirToGround() && minJumpApplied);

            if (releaseJump || reachedUpperPoint) TransitionToFalling();
        }

        protected void ApplyMinJump()
        {
            if (minJumpApplied) return;

            // Height is measured from the entry position, e.g. start 2.0 and now 2.6 with a
            // minimum of 0.5 marks it applied; once set, it stays set for the rest of the state.
            float currentHeight = Mathf.Abs(PlayerPosition.y - playerStartHeight);
            if (currentHeight >= PhysicsSettings.MinimumJumpHeight)
                minJumpApplied = true;
        }

        protected virtual void TransitionToFalling()
        {
            SwitchState<FallingPS>();
        }
    }

}
