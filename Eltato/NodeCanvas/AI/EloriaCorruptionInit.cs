/*
 * Initialises an enemy that orbits a pivot. Init reads the Cathedral EloriaCorruption settings and
 * hands the pivot transform, radius and rotation duration to the RotateAroundPivot component. It
 * returns the settings as the enemy's data.
 */
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;
using Eltato.Effects;
using NodeCanvas.Framework;

namespace Eltato.NodeCanvas.AI
{
	public partial class EloriaCorruptionInit : InitEnemy
	{
		public BBParameter<RotateAroundPivot> rotateAroundPivot;
		public BBParameter<Transform> pivot;

		protected override EnemyData Init()
		{
			EloriaCorruptionSettings settings = GameSettings.Areas.Cathedral.EloriaCorruption;
			SetupVariables(settings);
			return settings;
		}

		private void SetupVariables(EloriaCorruptionSettings settings)
		{
			rotateAroundPivot.value.SetPivot(pivot.value, settings.RadiusDistance, settings.RotationDuration, true);
		}
	}
}
