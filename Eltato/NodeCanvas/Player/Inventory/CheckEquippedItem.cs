/*
 * Condition task that passes when the chosen equipment item is among the items the player
 * currently has equipped.
 */
using Eltato.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Eltato.Player.References;

namespace Eltato.NodeCanvas.Player.Inventory
{
    [Category("Eltato/Player/Inventory")]
    public class CheckEquippedItem : ConditionTask
    {
        [RequiredField]
        public BBParameter<EquipmentItemData> equipment;

        protected override string info => $"{name}: {equipment}";

        protected override bool OnCheck()
        {
            // Membership is tested against the equipped items returned at check time, so nothing
            // is cached here.
            return PlayerReference.Inventory.GetAllEquippedItems().Contains(equipment.value);
        }
    }
}
