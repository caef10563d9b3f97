/*
 * Action node that damages the agent by a percentage of its current health, not its maximum, and
 * credits the blackboard sender.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/AI")]
	[Description("Deals damage to an IDamageable based on a percentage")]
	public class TakePercentageDamage : ActionTask<IDamageable> {

        public BBParameter<Transform> sender;
        public BBParameter<float> damagePercentage;

        protected override string info {
			get {return string.Format("Take {0}% Damage", damagePercentage.value);}
		}

		protected override void OnExecute() {
            // The result rounds down: 45 health at 10% gives 4.5, so 4 damage, and very low health
            // can round to 0.
            var damageValue = Mathf.FloorToInt(agent.CurrentHealth * damagePercentage.value * 0.01f);
            var damage = new Damage(sender.value, damageValue);
            agent.TakeDamage(damage);
			EndAction(true);
		}
	}
}
