/*
 * Action task that copies the player's current gold into a blackboard integer and succeeds
 * immediately, giving later nodes a snapshot of that value.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    [Description("Get Player's gold amount.")]
    public class GetPlayerGold : ActionTask
    {
        public BBParameter<int> goldAmount;

        protected override void OnExecute()
        {
            goldAmount.value = PlayerReference.Inventory.Gold;
            EndAction(true);
        }
    }
}
