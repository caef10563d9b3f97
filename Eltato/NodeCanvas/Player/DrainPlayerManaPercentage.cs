/*
 * Action task that drains a fraction of the player's current MP and finishes at once.
 */
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player
{
    [Category("Eltato/Player/General")]
    [Description("Drain player's MP based on a percentage.")]
    public class DrainPlayerManaPercentage : ActionTask
    {
        public BBParameter<float> percentage;

        protected override void OnExecute()
        {
            // The fraction applies to current MP, so with 80 MP and a percentage of 0.25, 20 MP is
            // drained.
            PlayerReference.DrainMana(PlayerReference.Attributes.CurrentMP * percentage.value);
            EndAction(true);
        }
    }
}
