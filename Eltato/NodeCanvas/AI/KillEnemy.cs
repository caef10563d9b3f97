/*
 * Action node that calls the agent enemy's kill routine and then finishes successfully at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.AI;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/AI")]
	[Description("Kills given enemy")]
	public class KillEnemy : ActionTask<Enemy> {

		protected override void OnExecute() {
			agent.KillEnemy();
			EndAction(true);
		}

	}
}
