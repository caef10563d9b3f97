/*
 * Bow shot during the rising part of a jump: it charges while primary is held and fires on release,
 * keeping the current rise when it comes from another jump state. The shooting flag is inherited
 * from the previous bow state. When the rise ends it hands over to the falling bow state, which
 * reads shooting so it does not shoot again.
 */
namespace Eltato.Player.States
{
    public class AirRangeShootJumpPS : JumpPS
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

            if (!shooting && !Arsenal.SpawnArrow())
            {
                SwitchState<FallingPS>();
                return;
            }

            // A shot from another jump state keeps the current rise instead of applying a new jump
            // impulse.
            if (!LastStateIs<JumpPS>()) base.EnterState();

            // The hero turns with the input only while charging.
            allowFlip = !shooting;
            Arsenal.SetWeaponPivot(this);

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

        protected override void TransitionToFalling()
        {
            SwitchState<AirRangeShootFallPS>();
        }
    }
}
