using Eltato.BattleSystem;
using Eltato.Effects;

namespace Eltato.NodeCanvas.AI
{
	public abstract partial class BaseGhostInit : InitEnemy
	{
		/// <summary>
		/// Copies the ghost tuning shared by every ghost; derived inits call this before their own
		/// fields.
		/// </summary>
		protected void SetupBaseVariables(Data.BaseGhostSettings settings)
		{
			startFollowDistance.value = settings.StartFollowDistance;
			chaseRangeExtraDistance.value = settings.ChaseRangeExtraDistance;
			// Derived from the two values above, so both must be set first; e.g. follow 6 plus
			// extra 2 gives a chase range of 8.
			chaseRange.value = startFollowDistance.value + chaseRangeExtraDistance.value;
			moveTime.value = settings.MoveTime;
			spellCooldown.value = settings.SpellCooldown;
			curveX.value = settings.CurveX;
			curveY.value = settings.CurveY;
			areaOffset.value = settings.AreaOffset;
			moveAreaSize.value = settings.MoveAreaSize;

			// The trail is initialised before being enabled so it never runs without its data.
			trailGenerator.value.Init(settings.trailData);
			trailGenerator.value.enabled = true;
		}
	}
}
