/*
 * Knocks the hero back through the air after a heavy hit and holds the stun until the timer allows
 * an exit and ground is found, or the timer completes.
 */
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.States
{
	public class CriticalInjuryPS : PlayerState
	{
		private readonly Timer stunTimer = new Timer();

		public override void EnterState()
		{
			Arsenal.SetShieldPivot(this);
			var velocity = PhysicsSettings.CriticalInjuryVelocity;

			// A hit from behind pushes along the facing direction; any other hit pushes against
			// it.
			if (Blackboard.BackDamage)
			{
				velocity.x *= Physics.Direction;
				Animator.AirInjureBack();
			}
			else
			{
				velocity.x *= -Physics.Direction;
				Animator.AirInjure();
			}

			SFX.Injury();
			Physics.SetGravityScale(PhysicsSettings.AirGravity);
			Physics.SetVelocity(velocity);
		}

		public override void ExitState()
		{
			Controller.InjuryStunEnd();
		}

		public override void EnterConditions()
		{
			stunTimer.Set(PhysicsSettings.CriticalInjuryStunTime.y);
			stunTimer.OnCompleted += TransitionToIdle;
		}

		public override void ExitConditions()
		{
			stunTimer.OnCompleted -= TransitionToIdle;
		}

		public override void CheckConditions()
		{
			stunTimer.FixedTick();

			// Until the timer completes, the state stays while Counter is below the x value of the
			// stun range. After that, touching ground switches to idle.
			if (!stunTimer.IsCompleted && stunTimer.Counter < PhysicsSettings.CriticalInjuryStunTime.x)
				return;

			if (Physics.CheckGround())
				SwitchState<IdlePS>();
		}

		/// <summary>
		/// Runs when the stun timer, set to the y value, completes, and switches to falling, not
		/// idle.
		/// </summary>
		private void TransitionToIdle()
		{
			SwitchState<FallingPS>();
		}

		public override void DrawGizmos()
		{
			Physics.DrawGizmos();
		}
	}
}
