/*
 * Action node that builds a damage record from a sender transform and a fixed amount, applies it
 * to the agent, then succeeds.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/AI")]
	[Description("Deals damage to IHitable")]
	public class TakeDamage : ActionTask<IHittable> {

        public BBParameter<Transform> sender;
        public BBParameter<int> damageValue;

		protected override string info {
			// The editor label shows the node name and the damage parameter.
			get {return string.Format("{0} = {1}", name, damageValue);}
		}

		protected override void OnExecute() {
            var damage = new Damage(sender.value, damageValue.value);
            agent.TakeDamage(damage);
			EndAction(true);
		}

	}
}
