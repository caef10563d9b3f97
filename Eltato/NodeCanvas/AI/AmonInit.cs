/*
 * Copies the Amon entry of the Cathedral area settings into the behaviour graph's blackboard
 * parameters when the enemy is initialised. Init fetches the settings, passes them to
 * SetupVariables and returns the same object as the enemy's data. SetupVariables copies numbers
 * and vectors across and turns single speeds into vectors. It prepares each damage value with the
 * agent's transform as owner and attaches some of them to hit boxes. The rigidbody2d parameter and
 * the four hit box parameters are read through .value, so they must be bound before Init runs.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class AmonInit : InitEnemy
	{
		/// <summary>
		/// Holds four attack chances in a fixed order: scratch, thorn rain, ray, explosive punch.
		/// </summary>
		public BBParameter<List<float>> attackChances;
		public BBParameter<float> scratchComboChance;
		public BBParameter<float> healthPercentageSecondStage;
		public BBParameter<float> gravity;
		public BBParameter<float> idleTimeStageA;
		public BBParameter<float> teleportTargetDistance;
		public BBParameter<float> orbWaitingTime;
		public BBParameter<float> orbSpeed;
		public BBParameter<float> falseOrbDuration;
		public BBParameter<float> pushingOrbTime;
		public BBParameter<float> teleportDelay;
		public BBParameter<float> changeStageTime;
		public BBParameter<float> idleTimeStageB;
		public BBParameter<Vector2> averageDistance;
		public BBParameter<Vector2> backJumpDistance;
		public BBParameter<float> backJumpDuration;
		public BBParameter<Vector2> dashSpeed;
		public BBParameter<float> scratchDistanceToAttack;
		public BBParameter<float> thornRainJumpGravity;
		public BBParameter<Vector2> thornRainJumpVelocity;
		public BBParameter<float> thornRainPreparation;
		public BBParameter<float> thornRainDuration;
		public BBParameter<float> thornRainOpeningAngle;
		public BBParameter<float> thornSpeed;
		public BBParameter<float> thornFrequency;
		public BBParameter<float> rayPreparation;
		public BBParameter<float> rayDuration;
		public BBParameter<float> explosivePunchDelay;
		public BBParameter<int> explosivePunchCount;
		public BBParameter<float> explosivePunchSpacing;
		public BBParameter<float> explosivePunchPreparation;
		public BBParameter<float> explosivePunchDistance;
		public BBParameter<float> explosivePunchDuration;
		public BBParameter<DamageData> orbDamage;
		public BBParameter<DamageData> thornDamage;
		public BBParameter<DamageData> explosivePunchDamage;
		public BBParameter<float> deathWaitTime;
		public BBParameter<Rigidbody2D> rigidbody2d;
		public BBParameter<HitBox> openScratchHitBox;
		public BBParameter<HitBox> closeScratchHitBox;
		public BBParameter<HitBox> rayHitBox;
		public BBParameter<HitBox> impactLandingHitBox;

		/// <summary>
		/// Returns the same settings object it configured from, so the caller receives Amon's data
		/// as EnemyData.
		/// </summary>
		protected override EnemyData Init()
		{
			AmonSettings settings = GameSettings.Areas.Cathedral.Amon;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(AmonSettings settings)
		{
			// The same Gravity value goes to the body's gravityScale here and to the gravity
			// parameter below. Reading gravityScale on a null body throws, so rigidbody2d must
			// already hold a body.
			rigidbody2d.value.gravityScale = settings.Gravity;

			// A new list is built on each call, so the parameter never holds the settings' own
			// list. By index, scratch is 0, thorn rain 1, ray 2 and explosive punch 3, and any
			// reader by position depends on that order.
			attackChances.value = new List<float>()
			{
				settings.ScratchChance,
				settings.ThornRainChance,
				settings.RayChance,
				settings.ExplosivePunchChance
			};

			scratchComboChance.value = settings.ScratchComboChance;
			healthPercentageSecondStage.value = settings.HealthPercentageSecondStage;
			gravity.value = settings.Gravity;
			idleTimeStageA.value = settings.IdleTimeStageA;
			teleportTargetDistance.value = settings.TeleportTargetDistance;
			orbWaitingTime.value = settings.OrbWaitingTime;
			orbSpeed.value = settings.OrbSpeed;
			falseOrbDuration.value = settings.FalseOrbDuration;
			pushingOrbTime.value = settings.PushingOrbTime;
			teleportDelay.value = settings.TeleportDelay;
			changeStageTime.value = settings.ChangeStageTime;
			idleTimeStageB.value = settings.IdleTimeStageB;
			averageDistance.value = settings.AverageDistance;
			backJumpDistance.value = settings.BackJumpDistance;
			backJumpDuration.value = settings.BackJumpDuration;
			// Settings store only a horizontal dash speed, which becomes a vector with a zero
			// vertical part: DashSpeed 8 gives (8, 0).
			dashSpeed.value = new Vector2(settings.DashSpeed, 0);
			scratchDistanceToAttack.value = settings.ScratchDistanceToAttack;
			thornRainJumpGravity.value = settings.ThornRainJumpGravity;
			// The thorn rain jump is purely vertical: ThornRainJumpVelocity 12 gives (0, 12).
			thornRainJumpVelocity.value = new Vector2(0, settings.ThornRainJumpVelocity);
			thornRainPreparation.value = settings.ThornRainPreparation;
			thornRainDuration.value = settings.ThornRainDuration;
			thornRainOpeningAngle.value = settings.ThornRainOpeningAngle;
			thornSpeed.value = settings.ThornSpeed;
			thornFrequency.value = settings.ThornFrequency;
			rayPreparation.value = settings.RayPreparation;
			rayDuration.value = settings.RayDuration;
			// Delay, count, spacing and duration come from the settings' Explosions fields,
			// although the parameters are named explosivePunch.
			explosivePunchDelay.value = settings.ExplosionsDelay;
			explosivePunchCount.value = settings.ExplosionsCount;
			explosivePunchSpacing.value = settings.ExplosionsSpacing;
			explosivePunchPreparation.value = settings.ExplosivePunchPreparation;
			explosivePunchDistance.value = settings.ExplosivePunchDistance;
			explosivePunchDuration.value = settings.ExplosionsDuration;

			// Every damage set-up below receives this transform as the owner.
			Transform ownerTransform = agent.transform;

			// These three damage values are stored as parameters for the graph to use, whereas the
			// four below are attached to hit boxes instead.
			orbDamage.value = settings.OrbDamage.Setup(ownerTransform);
			thornDamage.value = settings.ThornDamage.Setup(ownerTransform);
			explosivePunchDamage.value = settings.ExplosivePunchDamage.Setup(ownerTransform);

			// The result of HitBox's += operator with the prepared damage is written back into
			// each hit box parameter.
			openScratchHitBox.value += settings.OpenScratchDamage.Setup(ownerTransform);
			closeScratchHitBox.value += settings.CloseScratchDamage.Setup(ownerTransform);
			rayHitBox.value += settings.RayDamage.Setup(ownerTransform);
			impactLandingHitBox.value += settings.ImpactLandingDamage.Setup(ownerTransform);

			deathWaitTime.value = settings.DeathWaitTime;
		}
	}
}
