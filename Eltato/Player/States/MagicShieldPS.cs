/*
 * Summons the magic shield. It pays the mana cost and plays the summon animation, then, once
 * enough animation frames pass, turns on the arsenal's shield component and spawns a pooled summon
 * effect parented to the hero. The state returns to idle when the animator reaches idle. On exit,
 * the effect goes back to the pool and the spawn flag is reset.
 */
using Eltato.Data;
using Eltato.ObjectPooling;
using UnityEngine;

namespace Eltato.Player.States
{
	public class MagicShieldPS : SpecialMoveSPS
	{
		private MagicShield specialMove;
		private MagicShieldComponent magicShieldEffect;
		private Transform summonEffect;
		private bool shieldPrefabSpawned;

		public override void EnterState()
		{
			// If a shield is already up, no mana is spent and no animation starts.
			if (Arsenal.MagicShieldComponent.isActiveAndEnabled && Arsenal.MagicShieldComponent.IsActive())
				return;

			specialMove = Arsenal.SpecialMove as MagicShield;

			Physics.FullFriction();
			Controller.Status.ConsumeMP(specialMove.ManaCost);
			Animator.SpecialSummon();
		}

		public override void UpdateState()
		{
			// The flag makes the spawn happen once per use, even though the frame check stays true
			// after that point.
			if (!shieldPrefabSpawned && Animator.PassedFrames(specialMove.framesTillMagicShieldSpawn))
				SpawnMagicShieldPrefab();

			base.UpdateState();
		}

		public override void ExitState()
		{
			base.ExitState();

			if(summonEffect != null)
				summonEffect.ReturnToPool();

			Physics.NoFriction();
			shieldPrefabSpawned = false;
		}

		public override void CheckConditions()
		{
			if(Animator.State == AnimatorState.Standard)
				SwitchState<IdlePS>();
			
			base.CheckConditions();
		}

		private void SpawnMagicShieldPrefab()
		{
			Arsenal.MagicShieldComponent.gameObject.SetActive(true);
			Arsenal.MagicShieldComponent.Init(specialMove.manaLossPerSecond, Controller);
			SFX.SpecialVoiceShort();

			summonEffect = ObjectPool.SpawnPooledObject(specialMove.summonEffectPrefab, Physics.Transform.position, Quaternion.identity, Physics.Transform);
			
			shieldPrefabSpawned = true;
		}
	}
}
