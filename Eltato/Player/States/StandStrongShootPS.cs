/*
 * Performs the leaping strong bow shot. On entry the player is launched backward and up with
 * StrongShootJumpVelocity, and the arrow is spawned and then released at FramesForStrongShoot.
 * Once the clip ends, falling gravity takes over until ground is reached. Equipment effects for
 * secondary abilities stay active from EnterState to ExitState.
 */
using UnityEngine;

namespace Eltato.Player.States
{
	public class StandStrongShootPS : PlayerState
	{
		private bool shooting;
		private bool arrowAlreadyShot;

		public override void EnterState()
		{
			base.EnterState();

			shooting = false;
			arrowAlreadyShot = false;
			// x is opposite to the facing direction, so the leap carries the player away from
			// where they aim.
			Vector2 direction = new Vector2(-Physics.Direction, 1);

			Arsenal.SetWeaponPivot(this);

			Physics.SetVelocity(PhysicsSettings.StrongShootJumpVelocity * direction);
			Physics.SetGravityScale(PhysicsSettings.StrongShootJumpGravity);

			Physics.NoFriction();
			Animator.StrongShoot();

			Status.TriggerAllEquipmentSpecialEffect(Data.EffectTrigger.RangeSecondary);
			Arsenal.SpawnArrow();

			VFX.SetActiveTrail(true);
			VFX.FrontalDust();
			SFX.StrongShoot();
			SFX.Dodge();
		}

		public override void UpdateState()
		{
			if (Animator.PassedFrames(GameSettings.Player.ActionWindow.FramesForStrongShoot)
				 && !arrowAlreadyShot)
			{
				ShootArrow();
			}

			// Runs once when the clip ends. Holding primary keeps the shooting pose; otherwise a
			// dodge animation plays for the fall.
			if (!shooting && Animator.State == AnimatorState.Standard)
			{
				shooting = true;

				if (!Input.PrimarySkillPressed)
				{
					Animator.Dodge();
				}

				Physics.SetGravityScale(PhysicsSettings.StrongShootFallingGravity);
			}
		}

		public override void CheckConditions()
		{
			// Landing with primary held goes on to StandRangeShootPS.
			if (shooting && Physics.CheckGround())
			{
				if (Input.PrimarySkillPressed)
				{
					SwitchState<StandRangeShootPS>();
				}
				else
				{
					SwitchState<FallingPS>();
				}
			}
		}

		private void ShootArrow()
		{
			Arsenal.ShootArrow(true);
			FacilitatorBuffer.SendToBuffer(Blackboard.RangedShootStrongCooldown,
				ActionWindowSettings.RangedShootStrongCooldown);

			arrowAlreadyShot = true;
		}

		public override void ExitConditions()
		{
			// Makes sure the spawned arrow is shot, with its cooldown, even if the state ends
			// before FramesForStrongShoot.
			if (!arrowAlreadyShot)
			{
				ShootArrow();
			}

			base.ExitConditions();
		}

		public override void ExitState()
		{
			base.ExitState();
			Status.FinishAllEquipmentSpecialEffect(Data.EffectTrigger.RangeSecondary);
		}
	}
}
