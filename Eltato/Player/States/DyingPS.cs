/*
 * Plays the death effects and launches the hero against its facing with air gravity. After a
 * minimum time it switches to the dead state once ground is found.
 */
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.States
{
	public class DyingPS : PlayerState
	{
		private readonly Timer time = new Timer();

		public override void EnterState()
		{
			time.Set(PhysicsSettings.DyingMinTime);
			SFX.SetGameOverLPF(1);
			SFX.Death();
			VFX.Death();
			Physics.NoFriction();
			Physics.SetGravityScale(PhysicsSettings.AirGravity);

			if (Blackboard.BackDamage)
				Physics.Transform.Rotate(0, 180, 0);

			var velocity = PhysicsSettings.DeathVelocity;
			velocity.x *= -Physics.Direction;
			Physics.SetVelocity(velocity);
			Animator.Dying();
		}

		public override void CheckConditions()
		{
			// The timer ticks only until it completes; after that, each check only tests for
			// ground.
			if (!time.IsCompleted)
			{
				time.FixedTick();
				return;
			}
			
			if (Physics.CheckGround())
				SwitchState<DeadPS>();
		}
	}
}
