/*
 * Plays the mage's combo short spell as a special case of the standing melee state. The inherited
 * EnterState does the melee setup but calls this class's PlayAttackAnimation and SetAttackWindow,
 * and then the spell pins the combo to its last slot. UpdateState only spawns the spell once at
 * FramesForShortSpellThrow and starts RangedSpellCooldown, without the base hit-box handling.
 * CheckConditions reads this class's own window and buffered keys.
 */
using UnityEngine;

namespace Eltato.Player.States
{
    public class StandShortSpellPS : StandMeleeAttackPS
    {
		private int framesToThrow;
		private bool throwed;
		/// <summary>
		/// These are separate from the base class's private fields of the same name; only this
		/// class's CheckConditions reads them.
		/// </summary>
		private Data.BasicActionsWindow actionWindow;
		private int attackMinFrames;

		public override bool CombatState => true;

		public override void EnterState()
		{
			base.EnterState();

			throwed = false;
			// With attackCount 2, the inherited ExitState always resets the chain, so the next
			// melee attack starts from the first hit and attackMaxTime is never read on that path.
			addCounter = true;
			attackCount = 2;
			// Consumes the short-spell window opened by the melee chain.
			FacilitatorBuffer.RemoveKey(Blackboard.ShortSpellTimeKB);
			framesToThrow = ActionWindowSettings.FramesForShortSpellThrow;
		}

		public override void UpdateState()
		{
			if (!throwed && Animator.PassedFrames(framesToThrow))
			{
				throwed = true;
				Arsenal.SpawnShortSpell();

				FacilitatorBuffer.SendToBuffer(Blackboard.RangedSpellCooldown,
					ActionWindowSettings.RangedSpellCooldown);
			}
		}

		protected override void PlayAttackAnimation()
		{
			Animator.ShortSpell();
		}

		protected override void SetAttackWindow()
		{
			// Uses the mage third-hit window, and lets a buffered attack restart the chain after
			// FramesToOpenFirstAttack.
			actionWindow = ActionWindowSettings.MageWindows.ThirdAttackActionsWindow;
			attackMinFrames = ActionWindowSettings.MageWindows.FramesToOpenFirstAttack;
		}

		public override void EnterConditions()
		{
			Input.OnDashDown += CheckDash;
			Input.OnJumpDown += CheckJump;
			Input.OnSecondarySkillDown += CheckSecondary;
			Input.OnPrimarySkillDown += CheckAttack;
		}

		public override void ExitConditions()
		{
			Input.OnDashDown -= CheckDash;
			Input.OnJumpDown -= CheckJump;
			Input.OnSecondarySkillDown -= CheckSecondary;
			Input.OnPrimarySkillDown -= CheckAttack;
		}

		private void CheckAttack()
		{
			FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberAttack,
				ActionWindowSettings.TimeToRememberAttack);
		}

		private void CheckSecondary()
		{
			FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberRangedSpell,
				ActionWindowSettings.TimeToRememberSecondarySkill);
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

		public override void CheckConditions()
		{
			if (Animator.PassedFrames(actionWindow.FramesToOpenMovement) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberJumpDuringAttack))
			{
				SwitchState<JumpPS>();
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberJumpDuringAttack);
				return;
			}

			if (Animator.PassedFrames(actionWindow.FramesToOpenDash) &&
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

			if (Animator.PassedFrames(actionWindow.FramesToOpenMovement) && Input.DirectionalPressed)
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

			if (Animator.PassedFrames(attackMinFrames) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberAttack))
			{
				SwitchState<StandMeleeAttackPS>();
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberAttack);
				return;
			}

			// The buffered ranged spell is consumed before TryStandSecondary is attempted, so a
			// failed attempt is not retried.
			if (Animator.PassedFrames(actionWindow.FramesToOpenSecondarySkill) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberRangedSpell))
			{
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberRangedSpell);
				Arsenal.TryStandSecondary();
			}

			if (Animator.State == AnimatorState.Standard)
			{
				SwitchState<IdlePS>();
			}
		}
    }
}
