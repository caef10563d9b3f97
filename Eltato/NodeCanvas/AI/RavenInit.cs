/*
 * Action task that copies the raven's x and y velocity ranges and disable time from the
 * scene-object settings.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
	public partial class RavenInit : ActionTask
	{
		public BBParameter<Vector2> xVelocityRange;
		public BBParameter<Vector2> yVelocityRange;
		public BBParameter<float> timeToDisable;

		protected override void OnExecute()
		{
			xVelocityRange.value = GameSettings.SceneObjects.XVelocityRange;
			yVelocityRange.value = GameSettings.SceneObjects.YVelocityRange;
			timeToDisable.value = GameSettings.SceneObjects.TimeToDisable;
			// Ending with true reports success, so the task finishes in the same call.
			EndAction(true);
		}
	}
}
