/*
 * The player. It takes the game slot's player data (a new game's from the settings), hands it to
 * PlayerReference, then starts its parts and ticks them once per fixed step: status, physics,
 * animation, sounds, effects, arsenal, camera, rope, inventory, HUD, input buffer and inputs. It
 * runs the state machine: a state asks for a switch and the switch is made after the state's check,
 * the last request of the step winning; a request from outside a step (an input, a hit) is made at
 * the start of the next one. For the battle system it is the player's body: it takes hits (the
 * shield passes on the blocked ones), tells its health to the graphs that act on the player's
 * damageable transform and is told of the hits it lands.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Player.States;
using Eltato.SkillEffects;
using Eltato.UI.Gameplay;
using UnityEngine;

namespace Eltato.Player
{
	public class PlayerController : MonoBehaviour, IAttacker, IDamageable
	{
		[SerializeField] private Transform pivot;
		[SerializeField] private Transform center;

		[Space, SerializeField] private PlayerStatus status = new PlayerStatus();
		[SerializeField] private PlayerPhysics physics = new PlayerPhysics();
		[SerializeField] private PlayerAnimator animator = new PlayerAnimator();
		[SerializeField] private PlayerSFX sfx = new PlayerSFX();
		[SerializeField] private PlayerVFX vfx = new PlayerVFX();
		[SerializeField] private ArsenalController arsenal = new ArsenalController();
		[SerializeField] private CameraController cameraController = new CameraController();
		[SerializeField] private RopeController ropeController = new RopeController();
		[SerializeField] private InventoryController inventory = new InventoryController();
		[SerializeField] private PlayerUI ui = new PlayerUI();

		private PlayerStateFactory states;

		public event Action<DamageInfo> OnTakeDamage;

		public PlayerBlackboard Blackboard { get; } = new PlayerBlackboard();
		public FacilitatorBuffer FacilitatorBuffer { get; } = new FacilitatorBuffer();
		public PlayerInputs Input { get; private set; }
		public PlayerStatus Status => status;
		public PlayerPhysics Physics => physics;
		public PlayerAnimator Animator => animator;
		public PlayerSFX SFX => sfx;
		public PlayerVFX VFX => vfx;
		public ArsenalController Arsenal => arsenal;
		public CameraController CameraController => cameraController;
		public RopeController RopeController => ropeController;
		public InventoryController Inventory => inventory;
		public PlayerUI UI => ui;

		public PlayerState CurrentState { get; private set; }
		public PlayerState LastState { get; private set; }
		/// <summary>
		/// The switch asked for and not made yet; the state being left can still read it.
		/// </summary>
		public PlayerState NextState { get; private set; }

		public Transform Pivot => pivot;
		public Transform Center => center;
		public int CurrentHealth => PlayerReference.Attributes.CurrentHP;
		public int MaxHealth => PlayerReference.Attributes.MaxHP;
		/// <summary>
		/// The body that carries every part of the player; a cut-scene moves the player with it.
		/// </summary>
		public Transform ParentTransform => physics.Transform;

		private PlayerSettings Settings => GameSettings.Player;

		private void Awake()
		{
			Input = new PlayerInputs(true);

			var slot = PersistenceManager.Load<GameSlotData>() ??
				new GameSlotData(Settings.DefaultInventory, PlayerReference.PlayerCharacteristic);
			inventory.SetInventory(slot.playerInventory);
			PlayerReference.SetReferences(transform, slot.playerStatus, slot.playerCharacteristic, inventory);
			PlayerReference.SetPlayerReference(pivot, center, cameraController.CameraTarget);

			var characteristic = PlayerReference.PlayerCharacteristic;
			physics.Init();
			animator.Init(characteristic);
			sfx.Init(transform, Settings.Visual.Appearences[characteristic.appearenceIndex].male);
			// The filter the last player's death put on every sound is lifted for the new one.
			sfx.SetGameOverLPF(0);
			ui.Init(sfx.NoItemNotify, sfx.LowMana);
			status.Init(this);
			arsenal.Init(this);
			cameraController.Init();
			ropeController.Init(physics.Transform);

			states = new PlayerStateFactory(this);
			CurrentState = physics.CheckGround() ? states.GetState<IdlePS>() : states.GetState<FallingPS>();
			CurrentState.EnterState();
			CurrentState.EnterConditions();
			MakeRequestedSwitch();
		}

		private void FixedUpdate()
		{
			MakeRequestedSwitch();

			physics.Update();
			status.Update();
			animator.Update();
			cameraController.Update();
			ropeController.Update(status.RopeAvailable);
			ui.Update();
			FacilitatorBuffer.Update();

			CurrentState.UpdateState();
			CurrentState.CheckConditions();
			MakeRequestedSwitch();
		}

		private void LateUpdate() => animator.LateUpdate();

		private void OnDestroy()
		{
			physics.Destroy();
			status.Destroy();
			arsenal.Destroy();
			cameraController.Destroy();
			ropeController.Destroy();
			ui.Destroy();
			Input.Dispose();
		}

		private void OnDrawGizmos() => CurrentState?.DrawGizmos();

		public void SwitchState<T>() where T : PlayerState => NextState = states.GetState<T>();

		/// <summary>
		/// A state may ask for another switch while it is entered; that one is made right after.
		/// Switching to the current state enters it again.
		/// </summary>
		private void MakeRequestedSwitch()
		{
			while (NextState != null)
			{
				var next = NextState;
				CurrentState.ExitConditions();
				CurrentState.ExitState();

				LastState = CurrentState;
				CurrentState = next;
				NextState = null;

				CurrentState.EnterState();
				CurrentState.EnterConditions();
				PlayerReference.SetPlayerInCombat(CurrentState.CombatState);
			}
		}

		/// <summary>
		/// A hit on the body: nothing while dying or stunned by an earlier hit. The hit is from
		/// behind when it lands on the side the player turns away from. A hit that does not kill
		/// stuns: a spider's web holds, on the ground the player staggers, in the air or on a
		/// critical hit the player is thrown.
		/// </summary>
		public void TakeDamage(Damage damage)
		{
			if (status.Dead || Blackboard.OnInvincibleTime)
				return;

			Blackboard.BackDamage = (damage.ContactPoint.x - physics.Transform.position.x) * physics.Direction < 0f;
			status.TakeDamage(damage);

			if (status.Dead)
				return;

			Blackboard.OnInvincibleTime = true;
			physics.PlayerInvincibleLayer();

			if (damage.HitEffects.Exists(effect => effect is SpiderStun))
				SwitchState<SpiderStunPS>();
			else if (CurrentState is GroundSPS && !damage.Critical)
				SwitchState<SlightInjuryPS>();
			else SwitchState<CriticalInjuryPS>();
		}

		/// <summary>
		/// A hit on the raised shield costs stamina instead of health and wakes the shield's
		/// spikes; once stamina runs out the guard breaks and the hit lands, cut by the block.
		/// </summary>
		public void BlockDamage(Damage damage)
		{
			status.ConsumeSP(Mathf.RoundToInt(damage.Value * Settings.Status.StaminaDamageMultiplier));
			status.ActivateSpikes(true);

			if (status.HasStamina)
				return;

			ui.GuardBreak();
			TakeDamage(damage);
		}

		public void InvokeTakeDamage(DamageInfo damageInfo) => OnTakeDamage?.Invoke(damageInfo);

		public void OnDamageDealt(DamageInfo damageInfo) => status.OnDamageDealt(damageInfo);

		/// <summary>
		/// The end of the stun after a hit: hits land again.
		/// </summary>
		public void InjuryStunEnd()
		{
			Blackboard.OnInvincibleTime = false;
			physics.PlayerDefaultLayer();
		}

		public void Die()
		{
			SwitchState<DyingPS>();
			ui.Die();
		}

		/// <summary>
		/// The opacity of every sprite of the player.
		/// </summary>
		public void SetAlpha(float alpha)
		{
			foreach (var sprite in GetComponentsInChildren<SpriteRenderer>(true))
			{
				var color = sprite.color;
				color.a = alpha;
				sprite.color = color;
			}
		}
	}
}
