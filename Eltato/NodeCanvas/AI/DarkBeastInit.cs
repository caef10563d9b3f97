/*
 * Initialises the Dark Beast from the Cathedral settings. It copies the tentacle death wait and
 * attack cooldown, then gives both tentacle hit boxes their attack damage.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class DarkBeastInit : InitEnemy
	{
		public BBParameter<float> tentaclesDeathWaitTime;
		public BBParameter<float> attackCooldown;
		public BBParameter<HitBox> leftTentacleHitBox;
		public BBParameter<HitBox> rightTentaclesHitBox;

		protected override EnemyData Init()
		{
			DarkBeastSettings settings = GameSettings.Areas.Cathedral.DarkBeast;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(DarkBeastSettings settings)
		{
			tentaclesDeathWaitTime.value = settings.TentaclesDeathWaitTime;
			attackCooldown.value = settings.AttackCooldown;

			Transform ownerTransform = agent.transform;
			// Setup is called separately for each tentacle, so each hit box receives its own
			// result from the same AttackDamageData settings.
			leftTentacleHitBox.value += settings.AttackDamageData.Setup(ownerTransform);
			rightTentaclesHitBox.value += settings.AttackDamageData.Setup(ownerTransform);
		}
	}
}
