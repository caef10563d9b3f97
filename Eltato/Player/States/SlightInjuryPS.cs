/*
 * A hit taken on the ground: the hero is pushed a short way from the hit and stays stunned while
 * the injury clip plays, then stands in idle, or falls when the push has left the ground.
 */
using UnityEngine;

namespace Eltato.Player.States
{
	public class SlightInjuryPS : PlayerState
	{
		public override void EnterState()
		{
			Arsenal.SetShieldPivot(this);
			float direction;

			// A hit from behind pushes along the facing direction; any other hit pushes against
			// it.
			if (Blackboard.BackDamage)
			{
				direction = Physics.Direction;
				Animator.InjureBack();
			}
			else
			{
				direction = -Physics.Direction;
				Animator.Injure();
			}

			SFX.Injury();
			Physics.SetVelocity(Vector2.zero);
			Physics.FullFriction();
			Physics.Knockback(direction);
		}

		public override void ExitState()
		{
			Controller.InjuryStunEnd();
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
