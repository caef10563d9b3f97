/*
 * Plain falling. It sets air gravity, records whether a coyote-time first jump is still allowed,
 * and tracks the fastest downward speed reached in BiggerFallingVelocity. It listens for the
 * coyote key leaving the buffer and then clears FirstJump. On landing it switches to running or
 * idle, depending on horizontal input. Subclasses reuse it and override the animation and the
 * landing target.
 */
using Eltato.Data;
namespace Eltato.Player.States
{
    public class FallingPS : AirSPS
    {
        public override void EnterState()
        {
            base.EnterState();
            
            allowFlip = true;

            Physics.SetGravityScale(PhysicsSettings.AirGravity);

            Blackboard.BiggerFallingVelocity = 0f;
            // FirstJump stays true only while the coyote key is buffered; CheckOutOfCoyoteTime
            // clears it when the key is removed.
            Blackboard.FirstJump = FacilitatorBuffer.HasKey(Blackboard.CoyoteTimeKB);

            StartFallingAnimation();
            RegisterBufferEvents();
        }

        protected virtual void StartFallingAnimation()
        {
            Animator.FallingStart();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            var fallingVelocity = Physics.Velocity.y;
            // Velocities are negative while falling, so the lowest value is the fastest fall: it
            // starts at 0 and is lowered each update, e.g. -3 then -7 leaves -7.
            if (fallingVelocity < Blackboard.BiggerFallingVelocity)
                Blackboard.BiggerFallingVelocity = fallingVelocity;
        }

        private void RegisterBufferEvents()
        {
            FacilitatorBuffer.onBufferKeyRemoved += CheckOutOfCoyoteTime;
            
        }

        private void UnregisterBufferEvents()
        {
            FacilitatorBuffer.onBufferKeyRemoved -= CheckOutOfCoyoteTime;
        }

        void CheckOutOfCoyoteTime(string key)
        {
            if (key == Blackboard.CoyoteTimeKB) Blackboard.FirstJump = false;
        }

        public override void CheckConditions()
        {
            base.CheckConditions();

            if (Physics.CheckAirToGround()) TransitionToGround();
        }

        protected virtual void TransitionToGround()
        {
            if (Input.HorizontalDirectionPressed) SwitchState<RunPS>();
            else SwitchState<IdlePS>();
        }

        public override void ExitState()
        {
            // Unsubscribing before the base exit stops the callback from changing FirstJump after
            // falling ends.
            UnregisterBufferEvents();
            base.ExitState();
        }

        public override void DrawGizmos()
        {
            Physics.DrawGizmos();
        }
    }
}
