/*
 * Initialises the bow-wielding enemy by copying its Cathedral settings into blackboard parameters:
 * patrol and attack speed ranges, minimal distance, cooldown, death wait and arrow values. Init
 * returns those settings as the enemy's data.
 */
using Eltato.Data;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class BowManInit : InitEnemy
	{
		public BBParameter<Vector2> patrolSpeedRange;
		public BBParameter<Vector2> attackSpeedRange;
		public BBParameter<float> minimalDistance;
		public BBParameter<float> attackCooldown;
		public BBParameter<float> deathWaitTime;
		public BBParameter<DamageData> arrowDamageData;
		public BBParameter<float> arrowLifetime;
		public BBParameter<float> arrowSpeed;

		protected override EnemyData Init()
		{
			BowManSettings settings = GameSettings.Areas.Cathedral.BowMan;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(BowManSettings settings)
		{
			patrolSpeedRange.value = settings.PatrolSpeedRange;
			attackSpeedRange.value = settings.AttackSpeedRange;
			minimalDistance.value = settings.MinimalDistance;
			attackCooldown.value = settings.AttackCooldown;
			deathWaitTime.value = settings.DeathWaitTime;
			// Only the arrow damage needs the agent's transform as owner; every other value is a
			// straight copy.
			arrowDamageData.value = settings.ArrowDamageData.Setup(agent.transform);
			arrowLifetime.value = settings.ArrowLifetime;
			arrowSpeed.value = settings.ArrowSpeed;
		}
	}
}
