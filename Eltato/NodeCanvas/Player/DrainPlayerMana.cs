/*
 * Action task that drains a fixed amount of player MP taken from the blackboard, then finishes
 * successfully in the same call.
 */
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/General")]
    [Description("Drain player's MP.")]
    public class DrainPlayerMana : ActionTask
    {
        public BBParameter<float> amount;

        protected override void OnExecute()
        {
            PlayerReference.DrainMana(amount.value);
            EndAction(true);
        }
    }
}
