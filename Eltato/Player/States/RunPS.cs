/*
 * Ground run: it sets horizontal velocity from input on each update, faces the input direction,
 * and counts the time spent running for the run-stop animation in IdlePS. No friction lets the set
 * velocity act unopposed, and exit zeroes velocity so nothing carries over. Dash needs only
 * stamina, and releasing the direction returns to idle.
 */
using UnityEngine;

namespace Eltato.Player.States
{
    public class RunPS : GroundSPS
    {
        public override void EnterState()
        {
            base.EnterState();

            // Reset on each entry, so RunningTime measures only this run.
            Blackboard.RunningTime = 0;

            Animator.RunStart();

            Physics.NoFriction();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            // Adds a fixed step per update. For example, 0.02 s steps give 1 s after 50 updates.
            Blackboard.RunningTime += Time.fixedDeltaTime;

            var direction = Input.Direction.x;

            Physics.UpdateFlip(direction);
            Physics.SetGroundVelocity(direction, PhysicsSettings.GroundMoveVelocity);
        }

        public override void ExitState()
        {
            base.ExitState();
            Physics.SetVelocity(Vector2.zero);
        }

        public override void EnterConditions()
        {
            base.EnterConditions();
            Input.OnDashDown += CheckDashTransition;
        }

        public override void ExitConditions()
        {
            base.ExitConditions();
            Input.OnDashDown -= CheckDashTransition;
        }

        private void CheckDashTransition()
        {
            if (Status.HasStamina)
                SwitchState<GroundDashPS>();
        }

        public override void CheckConditions()
        {
            base.CheckConditions();

            if (!Input.HorizontalDirectionPressed)
                SwitchState<IdlePS>();

            if (Input.DownDirectionPressed)
                SwitchState<CrouchedIdlePS>();
        }
    }
}
