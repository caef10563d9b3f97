/*
 * Initialises the electric deep one from the Cathedral settings. It sets the shared deep-one
 * fields, then the shock distance, cooldown and hit box damage, and returns the settings as the
 * enemy's data.
 */
using Eltato.Data;
using Eltato.NodeCanvas.AI.Init;
using UnityEngine;
using Eltato.BattleSystem;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class EletricDeepOneInit : BaseDeepOneInit
	{
		public BBParameter<float> shockMinDistance;
		public BBParameter<float> shockCooldown;
		public BBParameter<HitBox> shockHitbox;

		protected override EnemyData Init()
		{
			EletricDeepOneSettings settings = GameSettings.Areas.Cathedral.EletricDeepOne;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(EletricDeepOneSettings settings)
		{
			// Base fields are set first, then the shock fields; ShockDistance feeds the parameter
			// named shockMinDistance.
			SetupBaseVariables(settings);

			shockMinDistance.value = settings.ShockDistance;
			shockCooldown.value = settings.ShockCooldown;

			Transform ownerTransform = agent.transform;
			shockHitbox.value += settings.ShockDamage.Setup(ownerTransform);
		}
	}
}
