/*
 * Runs a thrust special that dashes at a fixed speed with no gravity, on the invincible layer,
 * with its damage hitbox active. A stop event from the arsenal halts the dash and starts a delay
 * timer. When that timer runs out, the hitbox and layer are restored and the state moves to idle
 * or falling, depending on the ground check.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared;

namespace Eltato.Player.States
{
	public class ImpalingDashPS : SpecialMoveSPS
	{
		private readonly Timer stopDelayTimer = new Timer();

		private float dashTime;
		private bool stopped;
		private float lastDamageTime;
		private ThrustSpecial specialMove;

		private StayHitBox Hitbox => Arsenal.ThrustSpecialHitBox;

		public override void EnterState()
		{
			stopped = false;
			lastDamageTime = 0;
			// Arsenal.SpecialMove must be a ThrustSpecial; any other type leaves this null and the
			// next uses throw.
			specialMove = Arsenal.SpecialMove as ThrustSpecial;

			Physics.SetGravityScale(0);
			Physics.PlayerInvincibleLayer();
			Hitbox.gameObject.SetActive(true);
			Hitbox.SetDamageFrequency(specialMove.damageFrequency);
			Hitbox.SetDamage(Arsenal.GetSpecialDamage(specialMove.playerDamage));
			Status.ConsumeMP(specialMove.ManaCost);
			SFX.SpecialVoice();
			Animator.SpecialThrust();
			VFX.SpecialThrustBackDust();
			VFX.SpecialThrustCut();
		}

		public override void UpdateState()
		{
			// Velocity is set again on every update until the stop event, so the dash keeps its
			// speed.
			if(!stopped)
				Physics.SetGroundDashVelocity(Physics.Direction, specialMove.dashSpeed, false);
		}

		public override void EnterConditions()
		{
			stopDelayTimer.OnCompleted += EndState;
			Arsenal.SpecialMovesEvents.OnThrustAttackStopEvent += StopThrust;
		}

		public override void ExitConditions()
		{
			stopDelayTimer.OnCompleted -= EndState;
			Arsenal.SpecialMovesEvents.OnThrustAttackStopEvent -= StopThrust;
		}

		public override void CheckConditions()
		{
			stopDelayTimer.FixedTick();
		}

		private void StopThrust()
		{
			stopped = true;
			Physics.SetVelocity(UnityEngine.Vector2.zero);
			Physics.FullFriction();

			if (Physics.CheckGround())
				VFX.SpecialThrustFrontDust();

			// The timer is set only here, so EndState depends on the stop event arriving.
			stopDelayTimer.Set(specialMove.delayAfterStop);

			// Gravity returns as soon as the dash stops, so the hero settles during the delay
			// whether grounded or airborne.
			if (Physics.CheckGround())
				Physics.SetGravityScale(PhysicsSettings.GroundedGravity);
			else
				Physics.SetGravityScale(PhysicsSettings.AirGravity);
		}

		private void EndState()
		{
			Arsenal.ThrustSpecialHitBox.gameObject.SetActive(false);
			Physics.PlayerDefaultLayer();

			if (Physics.CheckGround())
				SwitchState<IdlePS>();
			else
				SwitchState<FallingPS>();
		}

		public override void ExitState()
		{
			// Unless the hero is landing, the air-ground animation blend is reset.
			if (!Physics.CheckAirToGround())
				Animator.SetAirGroundBlend(0);
		}
	}
}
