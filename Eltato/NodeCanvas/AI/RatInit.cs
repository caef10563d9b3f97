/*
 * Action task that copies the rat's run distance range, idle wait range, run speed, action chance
 * and ground raycast distance from the scene-object settings, then ends successfully.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
	public partial class RatInit : ActionTask
	{
		public BBParameter<Vector2> runDistanceRange;
		public BBParameter<Vector2> ratIdleWaitRange;
		public BBParameter<float> runSpeed;
		public BBParameter<float> actionChance;
		public BBParameter<float> findGroundRaycastDistance;

		protected override void OnExecute()
		{
			runDistanceRange.value = GameSettings.SceneObjects.RatRunDistanceRange;
			ratIdleWaitRange.value = GameSettings.SceneObjects.RatIdleWaitRange;
			runSpeed.value = GameSettings.SceneObjects.RatRunSpeed;
			actionChance.value = GameSettings.SceneObjects.RatActionChance;
			// Ground raycast distance comes from the shared FindGroundRaycastDistance setting
			// rather than a rat-specific one.
			findGroundRaycastDistance.value = GameSettings.SceneObjects.FindGroundRaycastDistance;

			EndAction(true);
		}
	}
}
