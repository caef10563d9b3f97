/*
 * Initialises the flame ghost. It runs the shared ghost set-up, then copies the fireball speed,
 * cast time and lifetime and prepares the fireball damage. It returns the Cathedral settings as
 * the enemy's data.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class FlameGhostInit : BaseGhostInit
	{
		public BBParameter<float> fireballSpeed;
		public BBParameter<float> castTime;
		public BBParameter<float> fireballLifetime;
		public BBParameter<DamageData> fireballDamageData;

		protected override EnemyData Init()
		{
			FlameGhostSettings settings = GameSettings.Areas.Cathedral.FlameGhost;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(FlameGhostSettings settings)
		{
			// Common ghost fields, including the computed chase range and the trail start, are set
			// before the fireball ones.
			SetupBaseVariables(settings);

			fireballSpeed.value = settings.FireballSpeed;
			castTime.value = settings.CastTime;
			fireballLifetime.value = settings.FireballLifetime;

			Transform ownerTransform = agent.transform;
			fireballDamageData.value = settings.FireballDamageData.Setup(ownerTransform);
		}
	}
}
