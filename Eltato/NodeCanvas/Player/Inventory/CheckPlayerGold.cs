/*
 * Condition task comparing the player's inventory gold against a blackboard integer with the
 * selected comparison, greater-or-equal by default.
 */
using Eltato.Player.References;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    [Description("Please describe what this ConditionTask does.")]
    public class CheckPlayerGold : ConditionTask
    {
        public BBParameter<int> value;
        public CompareMethod checkType = CompareMethod.GreaterOrEqualTo;

        /// <summary>
        /// The graph label reads as "Player Gold" followed by the comparison string and the target
        /// value.
        /// </summary>
        protected override string info => $"Player Gold{ OperationTools.GetCompareString(checkType) }{value}";

        protected override bool OnCheck()
        {
            return OperationTools.Compare(PlayerReference.Inventory.Gold, value.value, checkType);
        }
    }
}
