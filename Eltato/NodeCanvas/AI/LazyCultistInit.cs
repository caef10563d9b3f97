/*
 * Initialises the lazy cultist. It gives its hit box the attack damage, copies the patrol, follow,
 * retreat, cooldown and flip timing values from the Cathedral settings, and returns those settings
 * as the enemy's data.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class LazyCultistInit : InitEnemy
	{
		public BBParameter<Vector2> PatrolSpeedRange;
		public BBParameter<Vector2> FollowSpeedRange;
		public BBParameter<float> RetreatDistance;
		public BBParameter<float> PatrolIdleTime;
		public BBParameter<float> PatrolWalkTime;
		public BBParameter<float> AttackCooldown;
		public BBParameter<float> UpdateFlipTime;
		public BBParameter<HitBox> attackHitbox;

		protected override EnemyData Init()
		{
			LazyCultistSettings settings = GameSettings.Areas.Cathedral.LazyCultist;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(LazyCultistSettings settings)
		{
			// The hit box receives its damage before any other value is set, with the agent's
			// transform as owner.
			attackHitbox.value += settings.AttackDamageData.Setup(agent.transform);

			PatrolSpeedRange.value = settings.PatrolSpeedRange;
			FollowSpeedRange.value = settings.FollowSpeedRange;
			RetreatDistance.value = settings.RetreatDistance;
			PatrolIdleTime.value = settings.PatrolIdleTime;
			PatrolWalkTime.value = settings.PatrolWalkTime;
			AttackCooldown.value = settings.AttackCooldown;
			UpdateFlipTime.value = settings.UpdateFlipTime;
		}
	}
}
