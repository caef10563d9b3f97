/*
 * Shared set-up for ghost enemies. Subclasses call SetupBaseVariables with their settings to fill
 * the common movement, curve, area, chase and spell-cooldown parameters and to start the trail
 * effect.
 */
using Eltato.BattleSystem;
using Eltato.Effects;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
	public abstract partial class BaseGhostInit : InitEnemy
	{
		public BBParameter<float> startFollowDistance;
		public BBParameter<float> chaseRangeExtraDistance;
		public BBParameter<float> moveTime;
		public BBParameter<float> spellCooldown;
		public BBParameter<AnimationCurve> curveX;
		public BBParameter<AnimationCurve> curveY;
		public BBParameter<Vector2> areaOffset;
		public BBParameter<Vector2> moveAreaSize;
		public BBParameter<float> chaseRange;
		public BBParameter<TrailGenerator> trailGenerator;

		protected void SetupBaseVariables(Data.BaseGhostSettings settings)
		{
			startFollowDistance.value = settings.StartFollowDistance;
			chaseRangeExtraDistance.value = settings.ChaseRangeExtraDistance;
			// Computed from the two parameters just written, so it has to stay after them: a start
			// follow distance of 5 plus an extra 2 gives a chase range of 7.
			chaseRange.value = startFollowDistance.value + chaseRangeExtraDistance.value;
			moveTime.value = settings.MoveTime;
			spellCooldown.value = settings.SpellCooldown;
			curveX.value = settings.CurveX;
			curveY.value = settings.CurveY;
			areaOffset.value = settings.AreaOffset;
			moveAreaSize.value = settings.MoveAreaSize;

			// The trail generator receives its data before it is enabled.
			trailGenerator.value.Init(settings.trailData);
			trailGenerator.value.enabled = true;
		}
	}
}
