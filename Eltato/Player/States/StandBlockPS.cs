/*
 * Shield block on foot: the hero can walk slowly with the shield raised, and stamina is spent
 * through Status.IsShielded. EnterState picks the stand or walk animation, and UpdateState
 * switches animation and friction whenever movement starts or stops. EnterConditions does not call
 * the base, so only shield release, dash and jump presses are wired. CheckConditions also skips
 * the base ground checks and handles ground loss, crouching and stamina itself. The shield object
 * stays active when handing over to a crouched or jumping block.
 */
using Eltato.Inputs;
using UnityEngine;

namespace Eltato.Player.States
{
    public class StandBlockPS : GroundSPS
    {
        /// <summary>
        /// Speed of the walk animation, negated to play it backwards when walking away from the
        /// facing.
        /// </summary>
        private const float AnimationSpeed = 1.3f;

        /// <summary>
        /// Tracks which mode the animation and friction are in, so they are only changed when
        /// movement starts or stops.
        /// </summary>
        private bool wasWalking;

        public override bool CombatState => true;

        public override void EnterState()
        {
            base.EnterState();

            wasWalking = Input.DirectionalPressed;

            if (wasWalking)
            {
                Physics.NoFriction();
                Animator.BlockWalk();
            }
            else
            {
                Physics.FullFriction();

                // Read before being set below, so it still tells whether the previous state was
                // blocking and the raise animation can be skipped.
                if (Blackboard.Blocking || LastStateIs<FallingBlockPS>() || LastStateIs<CrouchBlockPS>())
                {
                    Animator.Block();
                }
                else
                {
                    Animator.BlockStart();
                }
            }

            Blackboard.Blocking = true;

            Status.IsShielded = true;

            Arsenal.SetShieldPivot(this);
            Arsenal.SetActiveShield(true);
        }

        public override void UpdateState()
        {
            var inputDirection = Input.HorizontalDirectionPressed;

            if (inputDirection)
            {
                var direction = Input.Direction.x;
                // True when moving against the facing. For example, moving right (+1) while facing
                // left gives true XOR false = true, and the blend is set to -1.3.
                var reverseAnimation = (direction > 0) ^ Physics.LookRight;
                Animator.SetVelocityBlend(reverseAnimation ? - AnimationSpeed : AnimationSpeed);
                // Velocity is set only while input is held. When input stops, full friction brings
                // the hero to rest.
                Physics.SetGroundVelocity(direction, PhysicsSettings.BlockingMoveVelocity);
            }

            if (inputDirection != wasWalking)
            {
                wasWalking = inputDirection;

                if (wasWalking)
                {
                    Animator.BlockWalk();
                    Physics.NoFriction();
                }
                else
                {
                    Animator.Block();
                    Animator.SetVelocityBlend(AnimationSpeed);
                    Physics.FullFriction();
                }
            }
        }

        public override void EnterConditions()
        {
            Input.OnSecondarySkillUp += TransitionToIdle;
            Input.OnDashDown += TransitionToDashOrDodge;
            Input.OnJumpDown += TransitionToJump;
        }

        public override void ExitConditions()
        {
            Input.OnSecondarySkillUp -= TransitionToIdle;
            Input.OnDashDown -= TransitionToDashOrDodge;
            Input.OnJumpDown -= TransitionToJump;
        }

        private void TransitionToDashOrDodge()
        {
            if (!Status.HasStamina) return;

            if (Input.HorizontalDirectionPressed)
                SwitchState<GroundDashPS>();
            else SwitchState<DodgePS>();
        }

        private void TransitionToIdle()
        {
            if (Input.HorizontalDirectionPressed)
                SwitchState<RunPS>();
            else SwitchState<IdlePS>();
        }

        private void TransitionToJump()
        {
            // The ground jump is restored before jumping, whether or not the shield stays up.
            Blackboard.FirstJump = true;

            if (Input.SecondarySkillPressed)
                SwitchState<JumpBlockPS>();
            else SwitchState<JumpPS>();
        }

        public override void CheckConditions()
        {
            if (!Physics.CheckGround())
            {
                SwitchState<FallingBlockPS>();
            }
            else if (Input.DownDirectionPressed)
            {
                SwitchState<CrouchBlockPS>();
            }

            // Checked after the ground and crouch switches, so running out of stamina still
            // requests IdlePS.
            if (!Status.HasStamina) SwitchState<IdlePS>();
        }

        public override void ExitState()
        {
            // Restores the forward blend speed in case the walk was playing in reverse.
            Animator.SetVelocityBlend(AnimationSpeed);

            Blackboard.Blocking = false;
            Status.IsShielded = false;

            if (!NextStateIs<CrouchBlockPS>() && !NextStateIs<JumpBlockPS>())
                Arsenal.SetActiveShield(false);
        }
    }
}
