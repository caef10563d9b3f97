/*
 * Fills Eloria's blackboard from the Cathedral settings when the enemy is initialised. Init passes
 * the settings to SetupVariables and returns them as the enemy's data. SetupVariables sets the
 * ordered attack chances, then the movement and distance values, gravity, spheres, spell, back
 * jump, roots wave and garden growth. All four damages are prepared with the agent's transform and
 * stored as parameters; no hit box is touched.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class EloriaInit : InitEnemy
	{
		public BBParameter<List<float>> attackChances;
		public BBParameter<float> idleTime;
		public BBParameter<Vector2> deathVelocity;
		public BBParameter<float> corneredDistance;
		public BBParameter<Vector2> averageDistance;
		public BBParameter<float> flightSpeed;
		public BBParameter<float> spheresRadius;
		public BBParameter<int> spheresCount;
		public BBParameter<Vector2> spheresRangeTimeMoving;
		public BBParameter<float> spheresDelayToAttack;
		public BBParameter<float> spheresRotationDuration;
		public BBParameter<float> spheresSpeed;
		public BBParameter<float> spheresAttackSpeed;
		public BBParameter<float> spellSpeed;
		public BBParameter<Vector2> backJumpDistance;
		public BBParameter<float> backJumpDuration;
		public BBParameter<float> delayToSpawnRoots;
		public BBParameter<float> rootsWaveSpeed;
		public BBParameter<float> rootsWaveSpawnFrequency;
		public BBParameter<int> gardenGrowthSafePoints;
		public BBParameter<float> gardenGrouwtPreparation;
		public BBParameter<float> gardenGrouwthDistance;
		public BBParameter<float> gardenGrouwthSpacing;
		public BBParameter<float> gardenGrouwthDuration;
		public BBParameter<DamageData> spheresDamage;
		public BBParameter<DamageData> spellDamage;
		public BBParameter<DamageData> rootsWaveDamage;
		public BBParameter<DamageData> gardenGrouwthDamage;
		public BBParameter<float> gravity;
		public BBParameter<Rigidbody2D> rigidbody2d;

		/// <summary>
		/// Returns the settings it configured from, so the caller receives them as EnemyData.
		/// </summary>
		protected override EnemyData Init()
		{
			EloriaSettings settings = GameSettings.Areas.Cathedral.Eloria;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(EloriaSettings settings)
		{
			// Index order is spheres 0, spell 1, roots wave 2, garden growth 3; a reader by
			// position depends on it.
			attackChances.value = new List<float>()
			{
				settings.SpheresChance,
				settings.SpellChance,
				settings.RootsWaveChance,
				settings.GardenGrowthChance
			};

			idleTime.value = settings.IdleTime;
			deathVelocity.value = settings.DeathVelocity;
			// Cornered distance is the x component of AverageDistance: (3, 6) gives 3.
			corneredDistance.value = settings.AverageDistance.x;
			averageDistance.value = settings.AverageDistance;
			// Gravity is read from the body's current gravityScale rather than from settings, so
			// it records whatever the body held when Init ran. rigidbody2d must already hold a
			// body.
			gravity.value = rigidbody2d.value.gravityScale;
			flightSpeed.value = settings.FlightSpeed;

			spheresRadius.value = settings.SpheresRadius;
			spheresCount.value = settings.SpheresCount;
			spheresRangeTimeMoving.value = settings.SpheresRangeTimeMoving;
			spheresDelayToAttack.value = settings.SpheresDelayToAttack;
			spheresRotationDuration.value = settings.SpheresRotationDuration;
			spheresSpeed.value = settings.SpheresSpeed;
			spheresAttackSpeed.value = settings.SpheresAttackSpeed;

			spellSpeed.value = settings.SpellSpeed;

			backJumpDistance.value = settings.BackJumpDistance;
			backJumpDuration.value = settings.BackJumpDuration;

			delayToSpawnRoots.value = settings.DelayToSpawnRoots;
			rootsWaveSpeed.value = settings.RootsWaveSpeed;
			rootsWaveSpawnFrequency.value = settings.RootsWaveSpawnFrequency;

			// Garden growth values copy across under the settings' own spellings.
			gardenGrowthSafePoints.value = settings.GardenGrowthSafePoints;
			gardenGrouwtPreparation.value = settings.GardenGrouwtPreparation;
			gardenGrouwthDistance.value = settings.GardenGrouwthDistance;
			gardenGrouwthSpacing.value = settings.GardenGrouwthSpacing;
			gardenGrouwthDuration.value = settings.GardenGrouwthDuration;

			// Owner transform for the four damage set-ups below, all of which are stored as
			// parameters.
			Transform ownerTransform = agent.transform;
			spheresDamage.value = settings.SpheresDamage.Setup(ownerTransform);
			spellDamage.value = settings.SpellDamage.Setup(ownerTransform);
			rootsWaveDamage.value = settings.RootsWaveDamage.Setup(ownerTransform);
			gardenGrouwthDamage.value = settings.GardenGrouwthDamage.Setup(ownerTransform);
		}
	}
}
