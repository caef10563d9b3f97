/*
 * Condition task that passes when the player's inventory reports holding the relic set on the
 * blackboard; the field is required, so graphs must assign it.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    public class CheckRelic : ConditionTask
    {
        [RequiredField]
        public BBParameter<RelicItemData> relic;

        protected override string info => $"{name}: {relic}";

        protected override bool OnCheck()
        {
            return PlayerReference.Inventory.HasRelic(relic.value);
        }
    }
}
