/*
 * Action task that takes a fixed gold amount from the player's inventory and succeeds immediately;
 * handling of amounts above the current gold is left to RemoveGold.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    [Description("Subtract player's gold amount.")]
    public class CollectPlayerGold : ActionTask
    {
        public BBParameter<int> gold;
        protected override string info => $"{name}: {gold}";

        protected override void OnExecute()
        {           
            PlayerReference.Inventory.RemoveGold(gold.value);
            EndAction(true);
        }
    }
}
