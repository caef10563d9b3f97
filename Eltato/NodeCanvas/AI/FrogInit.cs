/*
 * Action task that copies the frog's jump duration, jump distance and idle wait range from the
 * scene-object settings, then ends successfully.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
	public partial class FrogInit : ActionTask
	{
		public BBParameter<float> jumpTime;
		public BBParameter<Vector2> idleWaitRange;
		public BBParameter<Vector2> jumpDistance;

		protected override void OnExecute()
		{
			jumpTime.value = GameSettings.SceneObjects.FrogJumpDuration;
			// Jump distance is horizontal only: 2 gives (2, 0).
			jumpDistance.value = new(GameSettings.SceneObjects.FrogJumpDistance, 0);
			idleWaitRange.value = GameSettings.SceneObjects.FrogIdleWaitRange;

			EndAction(true);
		}
	}
}
