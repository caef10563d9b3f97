/*
 * Initialises the Giant Knight from the Cathedral settings. It attaches attack damage to the hit
 * box, keeps a separately prepared copy of that damage as a parameter, and copies the movement,
 * spawn, step, explosion, death and sword values. Init returns the settings as the enemy's data.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class GiantKnightInit : InitEnemy
	{
		/// <summary>
		/// Fields here are capitalised, unlike most other inits, and the graph binds them by these
		/// names.
		/// </summary>
		public BBParameter<DamageData> AttackDamageData;
		public BBParameter<float> MoveSpeed;
		public BBParameter<float> MoveIdleTime;
		public BBParameter<float> Cooldown;
		public BBParameter<float> TimeBetweenSpawns;
		public BBParameter<float> SpawnsDistance;
		public BBParameter<float> CheckGroundDistance;
		public BBParameter<int> WavesAmount;
		public BBParameter<int> MinSteps;
		public BBParameter<int> MaxSteps;
		public BBParameter<int> MinStepsBack;
		public BBParameter<int> MaxStepsBack;
		public BBParameter<Vector2> ExplosionArea;
		public BBParameter<float> DeathWaitTime;
		public BBParameter<float> TimeBetweenExplosions;
		public BBParameter<float> SwordLifetime;
		public BBParameter<float> SwordTorque;
		public BBParameter<Vector2> SwordXRange;
		public BBParameter<Vector2> SwordYRange;
		public BBParameter<HitBox> AttackHitBox;

		protected override EnemyData Init()
		{
			GiantKnightSettings settings = GameSettings.Areas.Cathedral.GiantKnight;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(GiantKnightSettings settings)
		{
			// Setup runs twice on the same settings: one result goes into the attack hit box and a
			// second is stored in AttackDamageData, so the two come from separate calls.
			AttackHitBox.value += settings.AttackDamageData.Setup(agent.transform);
			AttackDamageData.value = settings.AttackDamageData.Setup(agent.transform);
			MoveSpeed.value = settings.MoveSpeed;
			MoveIdleTime.value = settings.MoveIdleTime;
			Cooldown.value = settings.Cooldown;
			TimeBetweenSpawns.value = settings.TimeBetweenSpawns;
			SpawnsDistance.value = settings.SpawnsDistance;
			CheckGroundDistance.value = settings.CheckGroundDistance;
			WavesAmount.value = settings.WavesAmount;
			// Forward and backward step counts arrive as min and max pairs and are copied as they
			// are, with no check that a min does not exceed its max.
			MinSteps.value = settings.MinSteps;
			MaxSteps.value = settings.MaxSteps;
			MinStepsBack.value = settings.MinStepsBack;
			MaxStepsBack.value = settings.MaxStepsBack;
			ExplosionArea.value = settings.ExplosionArea;
			DeathWaitTime.value = settings.DeathWaitTime;
			TimeBetweenExplosions.value = settings.TimeBetweenExplosions;
			SwordLifetime.value = settings.SwordLifetime;
			SwordTorque.value = settings.SwordTorque;
			// Sword x and y ranges are copied as vectors without change.
			SwordXRange.value = settings.SwordXRange;
			SwordYRange.value = settings.SwordYRange;
		}
	}
}
