/*
 * Action task that copies the dog's wait, follow, ball-throw and idle values from the scene-object
 * settings into the blackboard, then ends successfully.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
	public partial class DogInit : ActionTask
	{
		public BBParameter<float> WaitTime;
		public BBParameter<float> FollowStopDistance;
		public BBParameter<Vector2> ThrowBallVelocity;
		public BBParameter<float> IdleSitTime;
		public BBParameter<float> IdleStandTime;
		public BBParameter<Vector2> IdleWalkSpeedRange;
		public BBParameter<Vector2> FollowRunSpeed;

		protected override void OnExecute()
		{
			SceneObjectsSettings settings = GameSettings.SceneObjects;
			WaitTime.value = settings.DogWaitTime;
			FollowStopDistance.value = settings.DogFollowStopDistance;
			ThrowBallVelocity.value = settings.DogThrowBallVelocity;
			IdleSitTime.value = settings.DogIdleSitTime;
			IdleStandTime.value = settings.DogIdleStandTime;
			IdleWalkSpeedRange.value = settings.DogIdleWalkSpeedRange;
			FollowRunSpeed.value = settings.DogFollowRunSpeed;
			// Ending with true reports success, so the task completes in the same call that
			// started it.
			EndAction(true);
		}
	}
}
