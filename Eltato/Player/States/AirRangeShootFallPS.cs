/*
 * Bow shot while falling, started in the fall or carried over from a bow jump: it charges while
 * primary is held and fires on release. The shooting flag is inherited from the previous bow state.
 * After the shot it falls on once the animation ends; landing while still charging keeps aiming on
 * the ground.
 */
namespace Eltato.Player.States
{
    public class AirRangeShootFallPS : FallingPS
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
                SwitchState<FallingPS>();
                return;
            }

            base.EnterState();

            allowFlip = !shooting;
            Arsenal.SetWeaponPivot(this);
        }

        /// <summary>
        /// A shot already fired keeps its animation.
        /// </summary>
        protected override void StartFallingAnimation()
        {
            if (!shooting)
                Animator.AirChargeArrow();
        }

        public override void UpdateState()
        {
            base.UpdateState();

            if (!shooting && !Input.PrimarySkillPressed)
            {
                shooting = true;
                allowFlip = false;

                Animator.AirShootArrow();
                Arsenal.ShootArrow();

                FacilitatorBuffer.SendToBuffer(Blackboard.RangedShootCooldown,
                    ActionWindowSettings.RangedShootCooldown);
            }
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
                SwitchState<FallingPS>();
                return;
            }

            base.CheckConditions();
        }

        protected override void TransitionToGround()
        {
            if (!shooting)
                SwitchState<StandRangeShootPS>();
            else base.TransitionToGround();
        }
    }
}
