/*
 * Makes armor a refinable defense item that reports the armor equipment slot.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Armor", fileName = "NewArmorItemData")]
    public class ArmorItemData : DefenseItemData
    {
        public override EquipmentType EquipmentType => EquipmentType.Armor;
    }
}
