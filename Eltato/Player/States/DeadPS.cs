/*
 * Stops the dead hero in place and, after the configured delay, raises game over through the
 * status on a fixed-tick timer.
 */
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player.States
{
	public class DeadPS : PlayerState
	{
		private readonly Timer deadTimer = new Timer();

		public override void EnterState()
		{
			Physics.SetVelocity(Vector2.zero);
			Animator.Dead();
			Physics.FullFriction();
			deadTimer.Set(VisualSettings.TimeToShowGameOver);
			deadTimer.OnCompleted += Status.GameOver;
		}

		public override void UpdateState()
		{
			deadTimer.FixedTick();
		}
	}
}
