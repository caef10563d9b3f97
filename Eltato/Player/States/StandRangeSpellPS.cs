/*
 * Casts the standing ranged spell. The spell spawns once at FramesForSpellThrow and starts
 * RangedSpellCooldown. Dash, jump and attack presses are buffered, and CheckConditions acts on
 * them once RangedSpellWindow's frame thresholds pass. After the throw, another secondary press
 * can chain straight into the next secondary action.
 */
using UnityEngine;

namespace Eltato.Player.States
{
	public class StandRangeSpellPS : GroundSPS
	{
		private int framesToThrow;
		private Data.RangedSpellWindow rangedSpellActionWindow;
		/// <summary>
		/// Guards the spawn so UpdateState fires it once per entry, and gates OnSecondaryPressed
		/// until the spell is out.
		/// </summary>
		private bool throwed;

		public override bool CombatState => true;

		public override void EnterState()
		{
			base.EnterState();

			Physics.FullFriction();

			throwed = false;
			Arsenal.SetSpellPivotPoint(this);
			framesToThrow = ActionWindowSettings.FramesForSpellThrow;
			rangedSpellActionWindow = ActionWindowSettings.RangedSpellWindow;

			SFX.AttackVoice();

			PlayAnimation();
		}

		private void PlayAnimation()
		{
			Animator.ResetPlayback();
			Animator.RangeSpell();
		}

		public override void UpdateState()
		{
			base.UpdateState();

			if (!throwed && Animator.PassedFrames(framesToThrow))
			{
				throwed = true;
				Arsenal.SpawnSpell();

				FacilitatorBuffer.SendToBuffer(Blackboard.RangedSpellCooldown,
					ActionWindowSettings.RangedSpellCooldown);
			}
		}

		public override void EnterConditions()
		{
			Input.OnSecondarySkillDown += OnSecondaryPressed;
			Input.OnDashDown += CheckDash;
			Input.OnPrimarySkillDown += CheckAttack;
			Input.OnJumpDown += CheckJump;
		}

		public override void ExitConditions()
		{
			Input.OnSecondarySkillDown -= OnSecondaryPressed;
			Input.OnDashDown -= CheckDash;
			Input.OnPrimarySkillDown -= CheckAttack;
			Input.OnJumpDown -= CheckJump;
		}

		private void CheckDash()
		{
			FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberDashDuringAttack,
				ActionWindowSettings.TimeToRememberActionDuringAttack);
		}

		private void CheckJump()
		{
			FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberJumpDuringAttack,
				ActionWindowSettings.TimeToRememberActionDuringAttack);
		}

		private void CheckAttack()
		{
			FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberAttack,
				ActionWindowSettings.TimeToRememberAttack);
		}

		protected override void OnSecondaryPressed()
		{
			if (throwed)
			{
				// Holding down chooses the crouched version of the secondary action.
				if (Input.DownDirectionPressed)
				{
					Arsenal.TryCrouchSecondary();
				}
				else
				{
					Arsenal.TryStandSecondary();
				}
			}
		}

		public override void CheckConditions()
		{
			if (Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenPrimary) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberAttack))
			{
				SwitchState<StandMeleeAttackPS>();
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberAttack);
				return;
			}

			if (Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenMovement) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberJumpDuringAttack))
			{
				SwitchState<JumpPS>();
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberJumpDuringAttack);
				return;
			}

			// The buffered dash is consumed even when stamina is lacking. A dash first turns the
			// player toward the held direction; with no horizontal input the player dodges in
			// place.
			if (Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenDash) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberDashDuringAttack))
			{
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberDashDuringAttack);

				if (!Status.HasStamina)
					return;

				if (Input.HorizontalDirectionPressed)
				{
					float direction = Input.Direction.x;
					Physics.UpdateFlip(direction);

					SwitchState<GroundDashPS>();
					return;
				}
				else
				{
					SwitchState<DodgePS>();
					return;
				}
			}

			// Any held direction after FramesToOpenMovement cancels the rest of the cast: down
			// crouches and anything else runs.
			if (Animator.PassedFrames(rangedSpellActionWindow.FramesToOpenMovement) && Input.DirectionalPressed)
			{
				if (Input.DownDirectionPressed)
				{
					SwitchState<CrouchedIdlePS>();
				}
				else
				{
					SwitchState<RunPS>();
				}

				return;
			}

			// With nothing buffered or held, the finished clip returns to idle.
			if (Animator.State == AnimatorState.Standard)
			{
				SwitchState<IdlePS>();
			}
		}
	}
}
