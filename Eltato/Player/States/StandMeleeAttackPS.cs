/*
 * Runs the grounded three-hit melee combo. Each entry plays one hit chosen by attackCount and
 * drives the weapon hit box from the animation's frame count. ExitState then decides whether the
 * next entry continues the chain. Input events only write timed keys into FacilitatorBuffer, and
 * CheckConditions reads those keys once the current hit's frame windows have opened, so an early
 * press is remembered rather than lost. The combo index lives on through attackCount and the
 * AttackSequenceKB key: ExitState advances both, and EnterState resets the index once the key has
 * expired.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.States
{
	public class StandMeleeAttackPS : GroundSPS
	{
		/// <summary>
		/// Frame thresholds of the hit now playing: FramesWithHitBox and the frames that open
		/// movement, dash and secondary skills.
		/// </summary>
		private BasicActionsWindow actionWindow;
		/// <summary>
		/// How long AttackSequenceKB stays alive after this hit, which is how long the player has
		/// to start the next hit of the chain.
		/// </summary>
		private float attackMaxTime;
		private float attackSpellMaxTime;
		private int attackMinFrames;
		private int attackSpellMinFrames;
		/// <summary>
		/// Combo index 0–2. It indexes the animation arrays and hit boxes, so it must stay in that
		/// range.
		/// </summary>
		protected int attackCount;
		/// <summary>
		/// Set just before leaving when the combo should continue. ExitState reads it to choose
		/// between advancing and resetting attackCount.
		/// </summary>
		protected bool addCounter;

		public override bool CombatState => true;
		private HitBoxState HitBoxState => Arsenal.HitBoxState;

		public override void EnterState()
		{
			base.EnterState();
			// While TimeToCorrectFlip lives, UpdateState lets the first hit still turn toward the
			// input direction.
			FacilitatorBuffer.SendToBuffer
				(Blackboard.TimeToCorrectFlip, ActionWindowSettings.AttackTimeToCorrectFlip);
			addCounter = false;

			Arsenal.SetWeaponPivot(this);
			Physics.FullFriction();

			// attackCount keeps the value ExitState left on this state object, so while
			// AttackSequenceKB is alive the chain moves on. For example, after hit 0 exits with
			// addCounter set, the next entry plays hit 1. A dash lead-in jumps straight to the
			// third hit.
			if (LastStateIs<GroundDashPS>())
			{
				attackCount = 2;
			}
			else if (!FacilitatorBuffer.HasKey(Blackboard.AttackSequenceKB))
			{
				attackCount = 0;
			}

			// Coming from an air attack restarts the chain and returns before the voice, the sound
			// and PlayAttackAnimation.
			if (LastStateIs<AirMeleeAttackPS>())
			{
				attackCount = 0;
				SetAttackWindow();
				return;
			}

			// A crouch attack counts as the first hit, so this entry plays the second.
			if (LastStateIs<CrouchMeleeAttackPS>())
			{
				attackCount = 1;
			}

			SFX.AttackVoice();
			SFX.MeleeSFX(Arsenal.CurrentClass, attackCount);

			PlayAttackAnimation();
			SetAttackWindow();
		}

		public override void UpdateState()
		{
			base.UpdateState();

			// Facing may only be corrected on the first hit, within the TimeToCorrectFlip window,
			// and never after an air attack.
			if (attackCount == 0 && FacilitatorBuffer.HasKey(Blackboard.TimeToCorrectFlip) &&
				!LastStateIs<AirMeleeAttackPS>())
			{
				Physics.UpdateFlip(Input.Direction.x);
			}

			// The hit box follows the clip's frame count. Ready becomes Attacking at
			// FramesWithHitBox.x and WaitingNewState at .y, so with (4, 9) the box is live from
			// frame 4 to frame 9.
			if (HitBoxState == HitBoxState.Ready)
			{
				if (Animator.PassedFrames(actionWindow.FramesWithHitBox.x))
				{
					Arsenal.SetActiveHitBox(HitBoxState.Attacking, attackCount);
					return;
				}
			}
			else if (HitBoxState == HitBoxState.Attacking)
			{
				if (Animator.PassedFrames(actionWindow.FramesWithHitBox.y))
				{
					Arsenal.SetActiveHitBox(HitBoxState.WaitingNewState, attackCount);
				}
			}
		}

		public override void ExitState()
		{
			FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberJumpDuringAttack);
			Arsenal.SetActiveHitBox(HitBoxState.Ready, attackCount);
			Physics.NoFriction();

			// Continuing renews the sequence key for attackMaxTime and moves the index on. After
			// the third hit (attackCount 2), or any exit that did not set addCounter, the chain
			// resets to 0.
			if (addCounter && attackCount < 2)
			{
				FacilitatorBuffer.SendToBuffer(Blackboard.AttackSequenceKB, attackMaxTime);
				attackCount++;

				// A mage reaching the third slot also opens ShortSpellTimeKB.
				if (attackCount == 2 && Arsenal.CurrentClass == WeaponClass.Mage)
					FacilitatorBuffer.SendToBuffer(Blackboard.ShortSpellTimeKB, attackSpellMaxTime);
			}
			else
			{
				FacilitatorBuffer.RemoveKey(Blackboard.AttackSequenceKB);
				attackCount = 0;
			}
		}

		protected virtual void PlayAttackAnimation()
		{
			string[] attacks;

			if (Arsenal.CurrentClass == WeaponClass.HeavyMelee)
			{
				attacks = new string[]
				{
					Animator.HeavyFirstAttack,  Animator.HeavySecondAttack,  Animator.HeavyThirdAttack
				};
			}
			else
			{
				attacks = new string[]
				{
					Animator.LightFirstAttack,  Animator.LightSecondAttack,  Animator.LightThirdAttack
				};
			}

			Animator.Play(attacks[attackCount]);
		}

		protected virtual void SetAttackWindow()
		{
			AttackWindow window = Arsenal.GetWindowFromWeaponClass();

			// Each hit also stores when the following hit may be buffered in and how long the
			// chain stays open afterwards. The third hit passes no close time because ExitState
			// never renews the sequence from index 2.
			if (attackCount == 0)
			{
				SetActionWindow(window.FirstAttackActionsWindow,
								window.FramesToOpenSecondAttack, window.TimeToCloseSecondAttack);
			}
			else if (attackCount == 1)
			{
				SetActionWindow(window.SecondAttackActionsWindow,
								window.FramesToOpenThirdAttack, window.TimeToCloseThirdAttack);
			}
			else if (attackCount == 2)
			{
				SetActionWindow(window.ThirdAttackActionsWindow,
								window.FramesToOpenFirstAttack);
			}

			if (Arsenal.CurrentClass == WeaponClass.Mage)
			{
				MageAttackWindow window2 = ActionWindowSettings.MageWindows;

				SetSpellComboParameters
					(window2.FramesToOpenComboSpell, window2.TimeToCloseComboSpell);
			}
		}

		/// <summary>
		/// If openAttackFrames is left at int.MaxValue, PassedFrames never lets a buffered attack
		/// chain.
		/// </summary>
		private void SetActionWindow(BasicActionsWindow window, int openAttackFrames = int.MaxValue,
			float closedAttackTime = 0f)
		{
			actionWindow = window;
			attackMinFrames = openAttackFrames;
			attackMaxTime = closedAttackTime;
		}

		private void SetSpellComboParameters(int openSpellAttackFrames, float closedSpellAttackTime)
		{
			attackSpellMinFrames = openSpellAttackFrames;
			attackSpellMaxTime = closedSpellAttackTime;
		}

		public override void EnterConditions()
		{
			Input.OnDashDown += CheckDash;
			Input.OnPrimarySkillDown += CheckAttack;
			Input.OnSecondarySkillDown += CheckSecondary;
			Input.OnJumpDown += CheckJump;
		}

		public override void ExitConditions()
		{
			Input.OnDashDown -= CheckDash;
			Input.OnPrimarySkillDown -= CheckAttack;
			Input.OnSecondarySkillDown -= CheckSecondary;
			Input.OnJumpDown -= CheckJump;
		}

		public override void CheckConditions()
		{
			// The checks below run in priority order, and each branch that is taken returns, so at
			// most one transition fires per frame: chained attack, short spell, jump, dash,
			// movement, secondary skill, end of clip.
			if (Animator.State == AnimatorState.LoadingRequest) return;

			if (Animator.PassedFrames(attackMinFrames) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberAttack))
			{
				// Set before SwitchState so that ExitState, run by the switch, advances the combo.
				addCounter = true;
				SwitchState<StandMeleeAttackPS>();
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberAttack);
				return;
			}

			if (Animator.PassedFrames(attackSpellMinFrames) &&
				FacilitatorBuffer.HasKey(Blackboard.TimeToRememberShortSpell) &&
				Arsenal.HasManaForMagic)
			{
				addCounter = true;
				SwitchState<StandShortSpellPS>();
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberShortSpell);
				return;
			}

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
				// The buffered dash is consumed even without stamina, and the state then simply
				// stays.
				FacilitatorBuffer.RemoveKey(Blackboard.TimeToRememberDashDuringAttack);

				if (Status.HasStamina)
				{
					if (Input.HorizontalDirectionPressed)
					{
						SwitchState<GroundDashPS>();
					}
					else
					{
						SwitchState<DodgePS>();
					}
				}

				return;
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

			// A held shield press is checked live, while deflect and ranged spell rely on buffered
			// presses. Each branch stops as soon as TryStandSecondary returns true.
			if (Animator.PassedFrames(actionWindow.FramesToOpenSecondarySkill))
			{
				if (Arsenal.CanUseShield &&
					Input.SecondarySkillPressed && Arsenal.TryStandSecondary())
				{
					return;
				}
				
				if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberDeflect) &&
					Arsenal.TryStandSecondary())
				{
					return;
				}
				
				if (FacilitatorBuffer.HasKey(Blackboard.TimeToRememberRangedSpell) &&
					Arsenal.TryStandSecondary())
				{
					return;
				}
			}

			if (Animator.State == AnimatorState.Standard)
			{
				// Ending naturally still counts as continuing, so an attack started soon after
				// from idle plays the next hit.
				addCounter = true;
				SwitchState<IdlePS>();
			}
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

		private void CheckSecondary()
		{
			// A mage pressing secondary during the second hit buffers the combo short spell. At
			// other points a mage buffers a ranged spell and a light weapon buffers a deflect;
			// other classes buffer nothing.
			if (attackCount == 1 && Arsenal.CurrentClass == WeaponClass.Mage)
			{
				FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberShortSpell,
				ActionWindowSettings.TimeToRememberAttack);
			}
			else if(Arsenal.CurrentClass == WeaponClass.Mage)
			{
				FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberRangedSpell,
				ActionWindowSettings.TimeToRememberSecondarySkill);
			}
			else if (Arsenal.CurrentClass == WeaponClass.LightMelee)
			{
				FacilitatorBuffer.SendToBuffer(Blackboard.TimeToRememberDeflect,
				ActionWindowSettings.TimeToRememberSecondarySkill);
			}
		}
	}
}
