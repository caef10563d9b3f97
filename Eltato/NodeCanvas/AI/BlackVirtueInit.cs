/*
 * Fills the Black Virtue blackboard parameters from the Cathedral area settings when the enemy is
 * initialised. Init passes the settings to SetupVariables and returns them as the enemy's data.
 * SetupVariables first configures the colour lerp and trail components, then copies the two
 * stages' chances, idle times and speeds. After that come the dodge, strong dash, drain, kick,
 * feather, shock-wave and damage values. Several scalar settings become directional vectors, and
 * some are negated to point left or down. Component parameters are used through .value and must be
 * bound beforehand.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared.Utils;
using System.Collections.Generic;
using UnityEngine;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class BlackVirtueInit : InitEnemy
	{
		public BBParameter<float> healthPercentageSecondStage;
		public BBParameter<Vector2> averageDistance;
		public BBParameter<List<float>> attackChancesStageA;
		public BBParameter<List<float>> attackChancesStageB;
		public BBParameter<float> idleTimeStageA;
		public BBParameter<float> idleTimeStageB;
		public BBParameter<float> deathGravity;
		public BBParameter<Vector2> deathVelocity;
		public BBParameter<float> dodgeChance;
		public BBParameter<float> dodgeMinDistanceFromPlayer;
		public BBParameter<float> dodgeTime;
		public BBParameter<float> delayAfterDodge;
		public BBParameter<int> strongDashCountStageA;
		public BBParameter<int> strongDashCountStageB;
		public BBParameter<float> drainDelay;
		public BBParameter<float> drainDuration;
		public BBParameter<float> kickUpSpeed;
		public BBParameter<float> kickAngle;
		public BBParameter<float> kickDownSpeed;
		public BBParameter<int> kickCount;
		public BBParameter<float> kickLandingTime;
		public BBParameter<Vector2> kickDisplacement;
		public BBParameter<float> featherShootPreparationStageA;
		public BBParameter<int> featherCountStageA;
		public BBParameter<float> featherShootPreparationStageB;
		public BBParameter<int> featherCountStageB;
		public BBParameter<float> featherShootMaxRotation;
		public BBParameter<float> featherShootSpacing;
		public BBParameter<float> featherShootSpeed;
		public BBParameter<float> featherShootFinishingDelay;
		public BBParameter<float> featherStormPreparation;
		public BBParameter<float> featherStormOpeningAngle;
		public BBParameter<float> featherStormDistance;
		public BBParameter<int> featherStormCount;
		public BBParameter<float> featherStormSpeed;
		public BBParameter<float> featherStormAttackDelay;
		public BBParameter<float> featherStormLandingTime;
		public BBParameter<float> shockWaveSpeed;
		public BBParameter<float> shockSpawnFrequency;
		public BBParameter<DamageData> featherShootDamage;
		public BBParameter<DamageData> featherStormDamage;
		public BBParameter<DamageData> shockWaveDamage;
		public BBParameter<ColorLerp> colorLerp;
		public BBParameter<TrailGenerator> trailGenerator;
		public BBParameter<Vector2> moveSpeedStageA;
		public BBParameter<Vector2> moveSpeedStageB;
		public BBParameter<Vector2> dodgeSpeed;
		public BBParameter<Vector2> strongDashSpeed;
		public BBParameter<Transform> drainAreaEffect;
		public BBParameter<Vector2> kickYDistance;
		public BBParameter<Vector2> flyingSpeed;
		public BBParameter<Vector2> flyingToGroundSpeed;
		public BBParameter<HitBox> punchHitBox;
		public BBParameter<HitBox> strongDashHitBox;
		public BBParameter<HitBox> drainHitBox;
		public BBParameter<HitBox> kickHitBox;

		/// <summary>
		/// Returns the settings it configured from, so the caller receives them as EnemyData.
		/// </summary>
		protected override EnemyData Init()
		{
			BlackVirtueSettings settings = GameSettings.Areas.Cathedral.BlackVirtue;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(BlackVirtueSettings settings)
		{
			// Colour lerp and trail are set up first. Their methods are called on .value, so both
			// components must already be on the blackboard.
			colorLerp.value.Setup(settings.SecondStageColorLerp, settings.ColorLerpDuration);
			trailGenerator.value.Init(settings.TrailData);

			healthPercentageSecondStage.value = settings.HealthPercentageSecondStage;
			averageDistance.value = settings.AverageDistance;

			// Both stage lists share their first four slots in this order: punch, strong dash,
			// feather shoot, feather storm. The fifth slot differs: drain in stage A, kick in
			// stage B.
			attackChancesStageA.value = new List<float>()
			{
				settings.PunchChanceStageA,
				settings.StrongDashChanceStageA,
				settings.FeatherShootChanceStageA,
				settings.FeatherStormChanceStageA,
				settings.DrainChance
			};

			attackChancesStageB.value = new List<float>()
			{
				settings.PunchChanceStageB,
				settings.StrongDashChanceStageB,
				settings.FeathersShootChanceStageB,
				settings.FeatherStormChanceStageB,
				settings.KickChance
			};

			idleTimeStageA.value = settings.IdleTimeStageA;
			// Move speeds become horizontal-only vectors: 3 gives (3, 0).
			moveSpeedStageA.value = new(settings.MoveSpeedStageA, 0);

			idleTimeStageB.value = settings.IdleTimeStageB;
			moveSpeedStageB.value = new(settings.MoveSpeedStageB, 0);

			deathGravity.value = settings.DeathGravity;
			deathVelocity.value = settings.DeathVelocity;

			dodgeChance.value = settings.DodgeChance;
			dodgeMinDistanceFromPlayer.value = settings.DodgeMinDistanceFromPlayer;
			// Dodge speed is negated, so the dodge vector points along negative x: DodgeSpeed 6
			// gives (-6, 0).
			dodgeSpeed.value = new(-settings.DodgeSpeed, 0);
			dodgeTime.value = settings.DodgeTime;
			delayAfterDodge.value = settings.DelayAfterDodge;

			strongDashSpeed.value = new(settings.StrongDashSpeed, 0);
			strongDashCountStageA.value = settings.StrongDashCountStageA;
			strongDashCountStageB.value = settings.StrongDashCountStageB;

			drainDelay.value = settings.DrainDelay;
			drainDuration.value = settings.DrainDuration;
			// The drain radius sets the effect transform's x and y scale while z stays 1: radius
			// 2.5 gives a scale of (2.5, 2.5, 1).
			drainAreaEffect.value.localScale = new(settings.DrainRadius, settings.DrainRadius, 1);

			kickUpSpeed.value = settings.KickUpSpeed;
			// Kick height is a vertical-only vector: KickYDistance 4 gives (0, 4).
			kickYDistance.value = new(0, settings.KickYDistance);
			kickAngle.value = settings.KickAngle;
			kickDownSpeed.value = settings.KickDownSpeed;
			kickCount.value = settings.KickCount;
			kickLandingTime.value = settings.KickLandingTime;
			// The kick displacement comes from AngleToDirection. Its length argument is the secant
			// of KickAngle (one over its cosine) times KickYDistance: a secant of 2 with
			// KickYDistance 3 gives a length of 6.
			float secant = MathUtils.Secant(settings.KickAngle);
			kickDisplacement.value = MathUtils.AngleToDirection(settings.KickAngle, secant * settings.KickYDistance);

			featherShootPreparationStageA.value = settings.FeatherShootPreparationStageA;
			featherCountStageA.value = settings.FeatherShootCountStageA;
			featherShootPreparationStageB.value = settings.FeatherShootPreparationStageB;
			featherCountStageB.value = settings.FeathersShootCountStageB;
			featherShootMaxRotation.value = settings.FeatherShootMaxRotation;
			featherShootSpacing.value = settings.FeatherShootSpacing;
			featherShootSpeed.value = settings.FeatherShootSpeed;
			featherShootFinishingDelay.value = settings.FeatherShootFinishingDelay;

			// The upward flying speed stays positive, while flyingToGroundSpeed below is negated
			// to point down: 5 gives (0, -5).
			flyingSpeed.value = new(0, settings.FlyingSpeed);
			featherStormPreparation.value = settings.FeatherStormPreparation;
			featherStormOpeningAngle.value = settings.FeatherStormOpeningAngle;
			featherStormDistance.value = settings.FeatherStormDistance;
			featherStormCount.value = settings.FeatherStormCount;
			featherStormSpeed.value = settings.FeatherStormSpeed;
			featherStormAttackDelay.value = settings.FeatherStormAttackDelay;
			flyingToGroundSpeed.value = new(0, -settings.FlyingToGroundSpeed);
			featherStormLandingTime.value = settings.FeatherStormLandingTime;

			shockWaveSpeed.value = settings.ShockWaveSpeed;
			shockSpawnFrequency.value = settings.ShockSpawnFrequency;

			// Owner transform for all seven damage set-ups that follow.
			Transform ownerTransform = agent.transform;
			// Feather shoot, feather storm and shock-wave damage are kept as parameters for the
			// graph, not attached to hit boxes.
			featherShootDamage.value = settings.FeathersShootDamage.Setup(ownerTransform);
			featherStormDamage.value = settings.FeathersStormDamage.Setup(ownerTransform);
			shockWaveDamage.value = settings.ShockWaveDamage.Setup(ownerTransform);

			// Hit boxes take their damage through HitBox's += operator, and the result is written
			// back to each parameter.
			punchHitBox.value += settings.PunchDamage.Setup(ownerTransform);
			strongDashHitBox.value += settings.StrongDashDamage.Setup(ownerTransform);
			drainHitBox.value += settings.DrainDamage.Setup(ownerTransform);
			kickHitBox.value += settings.KickDamage.Setup(ownerTransform);
		}
	}
}
