/*
 * Crouched bow shot: it charges while primary is held and fires on release. The shooting flag is
 * inherited from the previous bow state, so moving between crouched, standing and air bow states
 * keeps the charge-or-fired phase. A new arrow is only spawned when no shot is in progress, and a
 * failed spawn bails out to IdlePS. After firing, the state waits for the animation to end.
 * Standing up mid-charge moves to StandRangeShootPS.
 */
using Eltato.Player.States;
using UnityEngine;

namespace Eltato.Player.States
{
    public class CrouchRangeShootPS : CrouchedSPS
    {
        /// <summary>
        /// Public so the next bow state can copy whether the arrow was already released.
        /// </summary>
        public bool shooting;

        public override bool CombatState => true;

        public override void EnterState()
        {
            shooting = false;

            // Each bow state is checked by exact type so its own shooting field can be read.
            if (LastStateIs<AirRangeShootJumpPS>())
            {
                var lastState = Controller.LastState as AirRangeShootJumpPS;
                shooting = lastState.shooting;
            }
            else if (LastStateIs<AirRangeShootFallPS>())
            {
                var lastState = Controller.LastState as AirRangeShootFallPS;
                shooting = lastState.shooting;
            }
            else if (LastStateIs<CrouchRangeShootPS>())
            {
                var lastState = Controller.LastState as CrouchRangeShootPS;
                shooting = lastState.shooting;
            }
            else if (LastStateIs<StandRangeShootPS>())
            {
                var lastState = Controller.LastState as StandRangeShootPS;
                shooting = lastState.shooting;
            }

            // Spawn is only attempted while not shooting. If it fails, the state leaves before
            // base entry runs.
            if (!shooting && !Arsenal.SpawnArrow())
            {
                SwitchState<IdlePS>();
                return;
            }

            base.EnterState();

            Physics.FullFriction();

            Arsenal.SetWeaponPivot(this);

            Animator.CrouchChargeArrow();

            // Half blend for the crouched bow pose. ExitState sets it back to 1.
            Animator.SetAirGroundBlend(0.5f);
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!shooting)
            {
                Physics.UpdateFlip(Input.Direction.x);

                // Release of primary fires exactly once, because shooting then stays true, and it
                // starts the shot cooldown.
                if (!Input.PrimarySkillPressed)
                {
                    shooting = true;

                    Animator.CrouchShootArrow();
                    Arsenal.ShootArrow();

                    FacilitatorBuffer.SendToBuffer(Blackboard.RangedShootCooldown,
                        ActionWindowSettings.RangedShootCooldown);
                }
            }
        }

        /// <summary>
        /// Losing the ground mid-charge keeps aiming in the air. After the shot it just falls.
        /// </summary>
        protected override void TransitionToFall()
        {
            if (!shooting)
                SwitchState<AirRangeShootFallPS>();
            else SwitchState<FallingPS>();
        }

        public override void ExitConditions()
        {
            // The arrow is removed on every exit, before the base handlers are unsubscribed.
            Arsenal.DispawnArrow();
            base.ExitConditions();
        }

        public override void CheckConditions()
        {
            if (shooting && Animator.State == AnimatorState.Standard)
            {
                SwitchState<CrouchedIdlePS>();
                return;
            }

            // The base crouched checks only run while down is held. Standing up is handled here by
            // the shooting phase instead of going to IdlePS.
            if (!Input.DownDirectionPressed)
            {
                if (!shooting)
                    SwitchState<StandRangeShootPS>();
                else SwitchState<IdlePS>();
            }
            else base.CheckConditions();
        }

        public override void ExitState()
        {
            Animator.SetAirGroundBlend(1f);
            base.ExitState();
        }
    }
}
