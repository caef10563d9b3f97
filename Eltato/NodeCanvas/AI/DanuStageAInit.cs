/*
 * Fills the blackboard for Danu's first stage from the Cathedral settings when the enemy is
 * initialised. Init passes the settings to SetupVariables and returns them as the enemy's data.
 * SetupVariables sets the idle time, the ordered attack chances, the thorns grid values, and the
 * cross ray and fake faces timings. It then builds the head projection direction vectors. Finally
 * it prepares one cross ray damage for both ray hit boxes and two more damages kept as parameters.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Shared.Utils;
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class DanuStageAInit : InitEnemy
	{
		public BBParameter<float> idleTime;
		public BBParameter<List<float>> attackChances;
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
		public BBParameter<float> crossRayChargeDuration;
		public BBParameter<float> crossRayDuration;
		public BBParameter<float> crossRayDelayAfterAttack;
		public BBParameter<float> fakeFacesWaitTime;
		public BBParameter<float> fakeFacesSphereSpeed;
		public BBParameter<float> fakeFacesDelayToShoot;
		public BBParameter<float> fakeFacesDelayAfterShoot;
		public BBParameter<float> headProjectionTelegraphSpeed;
		public BBParameter<float> headProjectionTelegraphTime;
		public BBParameter<float> headProjectionSpeed;
		public BBParameter<float> headProjectionTransitionTime;
		public BBParameter<float> headProjectionExpandedTime;
		public BBParameter<DamageData> fakeFacesSphereDamage;
		public BBParameter<DamageData> thornsDamage;
		public BBParameter<Vector2> headProjectionTelegraphDistance;
		public BBParameter<Vector2> headProjectionDown;
		public BBParameter<Vector2> headProjectionLeft;
		public BBParameter<Vector2> headProjectionRight;
		public BBParameter<HitBox> leftRayHitBox;
		public BBParameter<HitBox> rightRayHitBox;

		/// <summary>
		/// Returns the settings it configured from, so the caller receives them as EnemyData.
		/// </summary>
		protected override EnemyData Init()
		{
			DanuStageASettings settings = GameSettings.Areas.Cathedral.DanuStageA;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(DanuStageASettings settings)
		{
			idleTime.value = settings.IdleTime;

			// Index order is thorns 0, fake faces 1, cross ray 2, head projection 3; a reader by
			// position depends on it.
			attackChances.value = new List<float>()
			{
				settings.ThornsChance,
				settings.FakeFacesChance,
				settings.CrossRayChance,
				settings.HeadProjectionChance
			};

			// ThornsHeadMoveSpeed and ThornParticlesTime feed parameters with slightly different
			// names. The rest of the thorns block copies field for field, with vertical and
			// horizontal each having an initial count, points, spacing and increment.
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
			crossRayChargeDuration.value = settings.CrossRayChargeDuration;
			crossRayDuration.value = settings.CrossRayDuration;
			crossRayDelayAfterAttack.value = settings.CrossRayDelayAfterAttack;
			fakeFacesWaitTime.value = settings.FakeFacesWaitTime;
			fakeFacesSphereSpeed.value = settings.FakeFacesSphereSpeed;
			fakeFacesDelayToShoot.value = settings.FakeFacesDelayToShoot;
			fakeFacesDelayAfterShoot.value = settings.FakeFacesDelayAfterShoot;

			headProjectionTelegraphSpeed.value = settings.HeadProjectionSpeed;
			// Telegraph distance becomes a vertical-only vector: 1.5 gives (0, 1.5).
			headProjectionTelegraphDistance.value = new(0, settings.HeadProjectionTelegraphDistance);
			headProjectionTelegraphTime.value = settings.HeadProjectionTelegraphTime;
			headProjectionSpeed.value = settings.HeadProjectionSpeed;
			headProjectionTransitionTime.value = settings.HeadProjectionTransitionTime;
			headProjectionExpandedTime.value = settings.HeadProjectionExpandedTime;
			// The downward target adds the telegraph offset to the down distance and negates the
			// sum: HeadProjectionDownDistance 4 and HeadProjectionTelegraphDistance 1 give (0,
			// -5).
			headProjectionDown.value = new(0, -settings.HeadProjectionDownDistance - settings.HeadProjectionTelegraphDistance);
			// Left and right are mirrored on x from a single distance: 3 gives (-3, 0) here and
			// (3, 0) on the next line.
			headProjectionLeft.value = new(-settings.HeadProjectionHorizontalDistance, 0);
			headProjectionRight.value = new(settings.HeadProjectionHorizontalDistance, 0);

			Transform ownerTransform = agent.transform;
			// Setup is called once, and the same returned object is added to both the left and the
			// right ray hit box.
			DamageData crossRayDamage = settings.CrossRayDamage.Setup(ownerTransform);
			leftRayHitBox.value += crossRayDamage; ;
			rightRayHitBox.value += crossRayDamage;

			// These two damages are kept as parameters rather than attached to hit boxes.
			fakeFacesSphereDamage.value = settings.FakeFacesSphereDamage.Setup(ownerTransform);
			thornsDamage.value = settings.ThornsDamage.Setup(ownerTransform);
		}
	}
}
