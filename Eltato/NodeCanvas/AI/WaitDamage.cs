/*
 * Action node that subscribes to the agent's damage event and keeps running until a hit arrives,
 * then succeeds.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using Eltato.BattleSystem;

namespace Eltato.NodeCanvas.AI {
	[Category("Eltato/AI")]
	[Description("Event that is triggered when the enemy receive a damage.")]
	public class WaitDamage : ActionTask<IHittable> {

		protected override void OnExecute() {
            agent.OnTakeDamage += OnTakeDamage;
        }

        protected override void OnStop()
        {
            // Unsubscribing on stop keeps later hits from reaching this node's handler.
            agent.OnTakeDamage -= OnTakeDamage;
        }

        public void OnTakeDamage(DamageInfo damageInfo)
        {
            EndAction(true);
        }
	}
}
