/*
 * Standing bow shot: it charges while primary is held and fires on release. The shooting flag is
 * inherited from the previous bow state, so moving between standing, crouched and air bow states
 * keeps the charge-or-fired phase. A new arrow is only spawned when no shot is in progress, and a
 * failed spawn bails out to IdlePS. After firing, the state waits for the animation to end.
 * Crouching mid-charge moves to CrouchRangeShootPS.
 */
using UnityEngine;

namespace Eltato.Player.States
{
    public class StandRangeShootPS : GroundSPS
    {
        /// <summary>
        /// Public so the next bow state can copy whether the arrow was already released.
        /// </summary>
        public bool shooting;

        public override bool CombatState => true;

        public override void EnterState()
        {
            shooting = false;

            if (LastStateIs<AirRangeShootJumpPS>())
                shooting = ((AirRangeShootJumpPS)Controller.LastState).shooting;
            else if (LastStateIs<AirRangeShootFallPS>())
                shooting = ((AirRangeShootFallPS)Controller.LastState).shooting;
            else if (LastStateIs<CrouchRangeShootPS>())
                shooting = ((CrouchRangeShootPS)Controller.LastState).shooting;
            else if (LastStateIs<StandRangeShootPS>())
                shooting = ((StandRangeShootPS)Controller.LastState).shooting;

            if (!shooting && !Arsenal.SpawnArrow())
            {
                SwitchState<IdlePS>();
                return;
            }

            base.EnterState();

            Physics.SetVelocity(Vector2.zero);
            Physics.FullFriction();

            Arsenal.SetWeaponPivot(this);

            Animator.ChargeArrow();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!shooting)
            {
                Physics.UpdateFlip(Input.Direction.x);

                // Release of primary fires exactly once and starts the shot cooldown.
                if (!Input.PrimarySkillPressed)
                {
                    shooting = true;

                    Animator.ShootArrow();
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
            Arsenal.DispawnArrow();
            base.ExitConditions();
        }

        public override void CheckConditions()
        {
            if (shooting && Animator.State == AnimatorState.Standard)
            {
                SwitchState<IdlePS>();
                return;
            }

            if (Input.DownDirectionPressed)
            {
                if (!shooting)
                    SwitchState<CrouchRangeShootPS>();
                else SwitchState<CrouchedIdlePS>();
            }
            else base.CheckConditions();
        }
    }
}
