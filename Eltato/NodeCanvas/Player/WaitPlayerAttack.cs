/*
 * Action task that waits for the player's attack event and succeeds once an attack happens close
 * enough to the agent transform.
 */
using UnityEngine;
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/General")]
    [Description("Used to detect when the player is attacking")]
    public class WaitPlayerAttack : ActionTask<Transform>
    {
        public BBParameter<float> minDistance;

        protected override void OnExecute()
        {
            PlayerReference.OnPlayerAttack += OnPlayerAttack;
        }

        protected override void OnStop()
        {
            PlayerReference.OnPlayerAttack -= OnPlayerAttack;
        }

        private void OnPlayerAttack(Vector2 playerPivot)
        {
            // A minDistance of zero or less accepts any attack; otherwise, with minDistance 3, an
            // attack 2.5 units away ends the action and one 4 units away is ignored, measured on x
            // and y only.
            if (minDistance.value <= 0 || Vector2.Distance(agent.position, playerPivot) <= minDistance.value)
            {
                EndAction(true);
            }
        }
    }
}
