/*
 * Fills the blackboard for Danu's second stage from the Cathedral settings when the enemy is
 * initialised. Init passes the settings to SetupVariables and returns them as the enemy's data.
 * SetupVariables starts the trail generator, then sets idle time, move speed and the ordered
 * attack chances. It copies the curve-movement values, the thorns grid, and the horizontal ray,
 * follower sphere and bomb rain values. Last, it prepares the damages: one ray damage shared by
 * both hit boxes and three kept as parameters.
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
	public partial class DanuStageBInit : InitEnemy
	{
		public BBParameter<float> idleTime;
		public BBParameter<float> moveSpeed;
		public BBParameter<List<float>> attackChances;
		public BBParameter<float> curveMovementDuration;
		public BBParameter<AnimationCurve> curveMovementXSpeed;
		public BBParameter<AnimationCurve> curveMovementYSpeed;
		public BBParameter<Vector2> curveMovementMoveAreaSize;
		public BBParameter<float> thornsHeadSpeed;
		public BBParameter<float> thornsParticlesTime;
		public BBParameter<float> thornsDelayAfterParticles;
		public BBParameter<float> thornsDuration;
		public BBParameter<float> thornsDelayNextAttack;
		public BBParameter<int> thornsAttacks;
		public BBParameter<int> thornsInitialVertical;
		public BBParameter<int> thornsVerticalPoints;
		public BBParameter<float> thornsVerticalSpacing;
		public BBParameter<int> thornsVerticalIncrement;
		public BBParameter<int> thornsInitialHorizontal;
		public BBParameter<int> thornsHorizontalPoints;
		public BBParameter<float> thornsHorizontalSpacing;
		public BBParameter<int> thornsHorizontalIncrement;
		public BBParameter<float> horizontalRayMoveSpeed;
		public BBParameter<float> horizontalRayChargeDuration;
		public BBParameter<float> followerSphereDelayToAttack;
		public BBParameter<float> followerSphereSpeed;
		public BBParameter<float> followerSphereDuration;
		public BBParameter<float> followerDelayAfterAttack;
		public BBParameter<float> bombRainMoveSpeed;
		public BBParameter<float> bombGravity;
		public BBParameter<float> bombSpeed;
		public BBParameter<float> bombFrequency;
		public BBParameter<DamageData> followSphereDamage;
		public BBParameter<DamageData> thornsDamage;
		public BBParameter<DamageData> bombDamage;
		public BBParameter<TrailGenerator> trailGenerator;
		public BBParameter<Vector2> curveMovementTargetOffset;
		public BBParameter<HitBox> leftRayHitBox;
		public BBParameter<HitBox> rightRayHitBox;

		/// <summary>
		/// Returns the settings it configured from, so the caller receives them as EnemyData.
		/// </summary>
		protected override EnemyData Init()
		{
			DanuStageBSettings settings = GameSettings.Areas.Cathedral.DanuStageB;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(DanuStageBSettings settings)
		{
			// The trail generator is initialised before any parameter is written. Init is called
			// on .value, so the component must already be bound.
			trailGenerator.value.Init(settings.TrailData);

			idleTime.value = settings.IdleTime;
			moveSpeed.value = settings.MoveSpeed;

			// Index order is thorns 0, horizontal ray 1, follower sphere 2, bomb rain 3; a reader
			// by position depends on it.
			attackChances.value = new List<float>()
			{
				settings.ThornsChance,
				settings.HorizontalRayChance,
				settings.FollowerSphereChance,
				settings.BombRainChance
			};

			curveMovementDuration.value = settings.curveMovementDuration;
			curveMovementXSpeed.value = settings.CurveMovementXSpeed;
			curveMovementYSpeed.value = settings.CurveMovementYSpeed;
			// The curve target offset is vertical only: CurveMovementYTargetOffset 2 gives (0, 2).
			curveMovementTargetOffset.value = new(0, settings.CurveMovementYTargetOffset);
			curveMovementMoveAreaSize.value = settings.CurveMovementMoveAreaSize;

			// These thorns values match the first stage's one for one but are read from this
			// stage's settings, so the two stages can be tuned separately.
			thornsHeadSpeed.value = settings.ThornsHeadMoveSpeed;
			thornsParticlesTime.value = settings.ThornParticlesTime;
			thornsDelayAfterParticles.value = settings.ThornsDelayAfterParticles;
			thornsDuration.value = settings.ThornsDuration;
			thornsDelayNextAttack.value = settings.ThornsDelayNextAttack;
			thornsAttacks.value = settings.ThornsAttacks;
			thornsInitialVertical.value = settings.ThornsInitialVertical;
			thornsVerticalPoints.value = settings.ThornsVerticalPoints;
			thornsVerticalSpacing.value = settings.ThornsVerticalSpacing;
			thornsVerticalIncrement.value = settings.ThornsVerticalIncrement;
			thornsInitialHorizontal.value = settings.ThornsInitialHorizontal;
			thornsHorizontalPoints.value = settings.ThornsHorizontalPoints;
			thornsHorizontalSpacing.value = settings.ThornsHorizontalSpacing;
			thornsHorizontalIncrement.value = settings.ThornsHorizontalIncrement;

			horizontalRayMoveSpeed.value = settings.HorizontalRayMoveSpeed;
			horizontalRayChargeDuration.value = settings.HorizontalRayChargeDuration;

			// FollowerSphereDelayAfterAttack feeds the parameter named followerDelayAfterAttack.
			followerSphereDelayToAttack.value = settings.FollowerSphereDelayToAttack;
			followerSphereSpeed.value = settings.FollowerSphereSpeed;
			followerSphereDuration.value = settings.FollowerSphereDuration;
			followerDelayAfterAttack.value = settings.FollowerSphereDelayAfterAttack;

			bombRainMoveSpeed.value = settings.BombRainMoveSpeed;
			bombGravity.value = settings.BombGravity;
			bombSpeed.value = settings.BombSpeed;
			bombFrequency.value = settings.BombFrequency;

			// Owner transform for every damage set-up that follows.
			Transform ownerTransform = agent.transform;
			// Setup runs once on HorizontalRayDamage, and its single result is added to both the
			// left and the right ray hit box.
			DamageData crossRayDamage = settings.HorizontalRayDamage.Setup(ownerTransform);
			leftRayHitBox.value += crossRayDamage; ;
			rightRayHitBox.value += crossRayDamage;

			// Follower sphere, thorns and bomb damage are kept as parameters for the graph rather
			// than attached to hit boxes.
			followSphereDamage.value = settings.FollowerSphereDamage.Setup(ownerTransform);
			thornsDamage.value = settings.ThornsDamage.Setup(ownerTransform);
			bombDamage.value = settings.BombDamage.Setup(ownerTransform);
		}
	}
}
