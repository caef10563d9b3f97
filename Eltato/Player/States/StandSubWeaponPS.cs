/*
 * Throws the equipped sub-weapon from the ground, picking the oblique or front animation and throw
 * frame from the weapon's AnimationType, then returns to idle when the clip ends.
 */
namespace Eltato.Player.States
{
	public class StandSubWeaponPS : GroundSPS
	{
		private int framesToThrow;
		private bool throwed;

		public override bool CombatState => true;

		public override void EnterState()
		{
			base.EnterState();
			Physics.FullFriction();
			throwed = false;

			// Landing from a falling throw carries over its throwed flag, so a weapon already
			// thrown in the air is not thrown again, and no new animation is started.
			if (LastStateIs<FallingSubWeaponPS>())
			{
				FallingSubWeaponPS state = (FallingSubWeaponPS)Controller.LastState;
				throwed = state.throwed;
				return;
			}

			if (Arsenal.SubWeapon.AnimationType == Data.SubWeaponType.ObliqueThrow)
			{
				PlayObliqueThrow();
				framesToThrow = ActionWindowSettings.FramesForObliqueThrow;
			}
			else if (Arsenal.SubWeapon.AnimationType == Data.SubWeaponType.FrontThrow)
			{
				PlayFrontalThrow();
				framesToThrow = ActionWindowSettings.FramesForFrontThrow;
			}
		}

		private void PlayObliqueThrow()
		{
			Animator.ResetPlayback();
			Animator.ObliqueThrow();
		}

		private void PlayFrontalThrow()
		{
			Animator.ResetPlayback();
			Animator.FrontThrow();
		}

		public override void UpdateState()
		{
			if (!throwed && Animator.PassedFrames(framesToThrow))
			{
				throwed = true;
				Arsenal.ThrowSubWeapon();

				// The cooldown uses the weapon's own SubWeaponCooldown and is skipped when no
				// sub-weapon is equipped after the throw.
				if (Arsenal.SubWeapon != null)
				{
					FacilitatorBuffer.SendToBuffer(Blackboard.SubWeaponCooldown,
						Arsenal.SubWeapon.SubWeaponCooldown);
				}
			}
		}

		public override void EnterConditions()
		{
			Input.OnPrimarySkillDown += OnPrimaryPressed;
		}

		public override void ExitConditions()
		{
			Input.OnPrimarySkillDown -= OnPrimaryPressed;
		}

		protected override void OnPrimaryPressed()
		{
			// Primary input is ignored until the weapon has left the hand.
			if (!throwed)
				return;

			base.OnPrimaryPressed();
		}

		public override void CheckConditions()
		{
			if (Animator.State == AnimatorState.Standard)
			{
				SwitchState<IdlePS>();
			}
		}
	}
}
