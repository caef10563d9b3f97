/*
 * Base class for the hero's states. It gives each state shortcuts to the shared settings and to
 * the controller's parts, plus empty hooks for states to override. SetupState must run first,
 * because every part shortcut reads through Controller. EnterState, UpdateState and ExitState
 * carry the behavior, while EnterConditions, CheckConditions and ExitConditions subscribe to, test
 * and unsubscribe from transition triggers.
 */
using Eltato.Data;
using Eltato.Inputs;

namespace Eltato.Player.States
{
	public abstract class PlayerState
	{
		protected PlayerSettings Settings => GameSettings.Player;
		protected PlayerPhysicsSettings PhysicsSettings => Settings.Physics;
		protected PlayerActionWindowSettings ActionWindowSettings => Settings.ActionWindow;
		protected PlayerVisualSettings VisualSettings => Settings.Visual;

		protected PlayerController Controller { get; private set; }
		protected PlayerBlackboard Blackboard => Controller.Blackboard;
		protected PlayerStatus Status => Controller.Status;
		protected PlayerPhysics Physics => Controller.Physics;
		protected PlayerAnimator Animator => Controller.Animator;
		protected PlayerVFX VFX => Controller.VFX;
		protected PlayerSFX SFX => Controller.SFX;
		protected PlayerInputs Input => Controller.Input;
		protected ArsenalController Arsenal => Controller.Arsenal;
		protected FacilitatorBuffer FacilitatorBuffer => Controller.FacilitatorBuffer;

		public virtual bool CombatState => false;

		public virtual void SetupState(PlayerController playerController)
		{
			Controller = playerController;
		}

		public virtual void EnterState() { }
		public virtual void UpdateState() { }
		public virtual void ExitState() { }

		public virtual void EnterConditions() { }
		public virtual void CheckConditions() { }
		public virtual void ExitConditions() { }

		protected void SwitchState<T>() where T : PlayerState
		{
			Controller.SwitchState<T>();
		}

		/// <summary>
		/// These compare the controller's previous or queued state by type with "is", so subclasses
		/// of T also match.
		/// </summary>
		protected bool LastStateIs<T>() where T : PlayerState => Controller.LastState is T;

		protected bool NextStateIs<T>() where T : PlayerState => Controller.NextState is T;

		public virtual void DrawGizmos() { }
	}
}
