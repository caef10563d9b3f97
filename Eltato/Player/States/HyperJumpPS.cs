/*
 * Launches a straight vertical jump with its own gravity and velocity, lets the player turn
 * freely, and hands over to FallingPS once upward velocity drops below HyperJumpMinVelocity.
 */
using UnityEngine;

namespace Eltato.Player.States
{
	public class HyperJumpPS : PlayerState
	{
		public override void EnterState()
		{
			Animator.HyperJump();
			Physics.SetGravityScale(PhysicsSettings.HyperJumpGravity);
			Physics.SetVelocity(PhysicsSettings.HyperJumpVelocity * Vector2.up);
			VFX.HyperJumpDust();
			SFX.HyperJump();
		}

		public override void UpdateState()
		{
			float direction = Input.Direction.x;
			Physics.UpdateFlip(direction);
		}

		public override void CheckConditions()
		{
			if (Physics.Velocity.y < PhysicsSettings.HyperJumpMinVelocity)
			{
				SwitchState<FallingPS>();
			}
		}
	}
}
