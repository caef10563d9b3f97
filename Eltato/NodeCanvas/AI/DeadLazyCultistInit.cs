/*
 * Action task that, each time it runs, copies only the patrol speed range, idle time and walk time
 * from the Cathedral LazyCultist settings. It then ends with success so the graph moves on.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine;

namespace Eltato.NodeCanvas.AI
{
	public partial class DeadLazyCultistInit : ActionTask
	{
		public BBParameter<Vector2> patrolSpeedRange;
		public BBParameter<float> patrolIdleTime;
		public BBParameter<float> patrolWalkTime;

		protected override void OnExecute()
		{
			LazyCultistSettings settings = GameSettings.Areas.Cathedral.LazyCultist;
			patrolSpeedRange.value = settings.PatrolSpeedRange;
			patrolIdleTime.value = settings.PatrolIdleTime;
			patrolWalkTime.value = settings.PatrolWalkTime;
			EndAction(true);
		}
	}
}
