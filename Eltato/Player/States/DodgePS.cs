/*
 * Hops back from the facing: the dash press with no direction held. It costs stamina and runs the
 * equipment effects that start on a dodge until it ends. Once the clip has played it lands in idle,
 * or falls when no ground is below.
 */
using Eltato.Data;

namespace Eltato.Player.States
{
	public class DodgePS : PlayerState
	{
		public override void EnterState()
		{
			Status.OnDodgeStart();
			Status.TriggerAllEquipmentSpecialEffect(EffectTrigger.Dodge);

			var velocity = PhysicsSettings.DodgeVelocity;
			velocity.x *= -Physics.Direction;

			Physics.NoFriction();
			Physics.SetGravityScale(PhysicsSettings.AirGravity);
			Physics.SetVelocity(velocity);

			Animator.Dodge();
			SFX.Dodge();
		}

		public override void ExitState()
		{
			Status.FinishAllEquipmentSpecialEffect(EffectTrigger.Dodge);
		}

		public override void CheckConditions()
		{
			if (Animator.State != AnimatorState.Standard)
				return;

			if (Physics.CheckGround())
				SwitchState<IdlePS>();
			else SwitchState<FallingPS>();
		}

		public override void DrawGizmos() => Physics.DrawGizmos();
	}
}
