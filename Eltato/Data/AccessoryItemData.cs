/*
 * Makes a ring a combat item in the accessory slot that adds no fields of its own.
 */
using Eltato.Data;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Ring", fileName = "NewRingItemData")]
    public class AccessoryItemData : CombatItemData
    {
        public override EquipmentType EquipmentType => EquipmentType.Acessory;
    }
}
