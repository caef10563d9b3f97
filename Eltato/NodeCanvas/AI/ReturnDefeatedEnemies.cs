/*
 * Action node that removes inactive enemies from a blackboard list, returns each one's parent
 * object to the pool, and reactivates the enemy object.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Eltato.AI;
using Eltato.ObjectPooling;
using System.Collections.Generic;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/AI")]
	[Description("Return")]
	public class ReturnDefeatedEnemies : ActionTask {

        [BlackboardOnly]
        public BBParameter<List<Enemy>> list;

		protected override string info {
			get {return string.Format("{0} {1}", name, list);}
		}

		protected override void OnExecute() {
            // Iterating over a copy lets entries be removed from the original list without
            // invalidating the enumeration.
            foreach (var enemy in new List<Enemy>(list.value))
            {
                if (!enemy.gameObject.activeSelf)
                {
                    list.value.Remove(enemy);
                    enemy.transform.parent.ReturnToPool();
                    // Only the enemy object itself is switched back on here, after its parent has
                    // gone back to the pool.
                    enemy.gameObject.SetActive(true);
                }
            }
            EndAction(true);
        }

	}
}
