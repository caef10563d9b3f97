/*
 * The player's visual effects: one-shot dust and bursts taken from the pool at the feet, in front,
 * behind or on the body, the dash trail, the spider web held around the body, and the stolen points
 * shown as they arrive. Plain serializable part of the player controller.
 */
using System;
using Eltato.Effects;
using Eltato.Gameplay;
using Eltato.ObjectPooling;
using Eltato.Shared;
using UnityEngine;

namespace Eltato.Player
{
	[Serializable]
	public class PlayerVFX
	{
		[SerializeField] private Transform vfxPoint;
		[SerializeField] private Transform feetPoint;
		[SerializeField] private Transform frontPoint;
		[SerializeField] private Transform backPoint;

		[Space, SerializeField] private TrailGenerator trail;
		[SerializeField] private TrailData trailData;
		[SerializeField] private GameObject spiderWeb;

		[Header("Prefabs")]
		[SerializeField] private AnimationVFX jumpDust;
		[SerializeField] private AnimationVFX doubleJumpDust;
		[SerializeField] private AnimationVFX hyperJumpDust;
		[SerializeField] private AnimationVFX landingDust;
		[SerializeField] private AnimationVFX groundDashDust;
		[SerializeField] private AnimationVFX airDashDust;
		[SerializeField] private AnimationVFX frontalDust;
		[SerializeField] private AnimationVFX death;
		[SerializeField] private AnimationVFX spiderCocoonExplosion;
		[SerializeField] private AnimationVFX specialThrustBackDust;
		[SerializeField] private AnimationVFX specialThrustCut;
		[SerializeField] private AnimationVFX specialThrustFrontDust;
		[SerializeField] private AnimationVFX specialMeteor;
		[SerializeField] private AnimationVFX ultimateBeam;
		[SerializeField] private ParticleVFX levelUp;
		[SerializeField] private ParticleVFX stealingHP;
		[SerializeField] private ParticleVFX stealingMP;

		/// <summary>
		/// The body point where effects on the player (potions, boosts) appear.
		/// </summary>
		public Transform VFXPoint => vfxPoint;

		public void Jump() => Spawn(jumpDust, feetPoint);
		public void DoubleJumpDust() => Spawn(doubleJumpDust, feetPoint);
		public void HyperJumpDust() => Spawn(hyperJumpDust, feetPoint);
		public void Landing() => Spawn(landingDust, feetPoint);
		public void GroundDash() => Spawn(groundDashDust, backPoint);
		public void AirDash() => Spawn(airDashDust, backPoint);
		public void FrontalDust() => Spawn(frontalDust, frontPoint);
		public void Death() => Spawn(death, vfxPoint);
		public void SpiderCocoonExplode() => Spawn(spiderCocoonExplosion, vfxPoint);
		public void SpecialThrustBackDust() => Spawn(specialThrustBackDust, backPoint);
		public void SpecialThrustCut() => Spawn(specialThrustCut, vfxPoint);
		public void SpecialThrustFrontDust() => Spawn(specialThrustFrontDust, frontPoint);

		/// <summary>
		/// The trail copies the body's sprite while it is on.
		/// </summary>
		public void SetActiveTrail(bool active)
		{
			if (active) trail.Init(trailData);
			trail.enabled = active;
		}

		public void EnableSpiderWeb(bool enable) => spiderWeb.SetActive(enable);

		/// <summary>
		/// Follows the body, so the whole burst stays on the player.
		/// </summary>
		public void LevelUp() => levelUp.SpawnPooledObject(vfxPoint.position, Quaternion.identity, vfxPoint);

		public void StealingHP(int amount) => Stealing(stealingHP, amount, EffectType.HP);
		public void StealingMP(int amount) => Stealing(stealingMP, amount, EffectType.MP);

		/// <summary>
		/// Faces the given horizontal direction, whichever way the player looks.
		/// </summary>
		public void SpecialMeteorEffect(float directionX)
		{
			var rotation = Quaternion.Euler(0f, directionX < 0 ? 180f : 0f, 0f);
			specialMeteor.SpawnPooledObject(vfxPoint.position, rotation);
		}

		/// <summary>
		/// Held on the body; the caller returns it to the pool when the beam ends.
		/// </summary>
		public AnimationVFX SpawnUltimateBeamVFX() => ultimateBeam.SpawnPooledObject(vfxPoint.position, vfxPoint.rotation, vfxPoint);

		private void Stealing(ParticleVFX effect, int amount, EffectType effectType)
		{
			effect.SpawnPooledObject(vfxPoint.position, Quaternion.identity, vfxPoint);
			GameplayController.GameplayReferences.DefaultEffectPopup(vfxPoint.position, amount.ToString(), effectType);
		}

		/// <summary>
		/// Turned as the point is, so dust in front or behind follows the facing.
		/// </summary>
		private static void Spawn(AnimationVFX effect, Transform point) => effect.SpawnPooledObject(point.position, point.rotation);
	}
}
