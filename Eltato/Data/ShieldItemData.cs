/*
 * Makes shields a refinable defense item with a shield type and two extra sprites for side and
 * back views.
 */
using Eltato.BattleSystem;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Shield", fileName = "NewShieldItemData")]
    public class ShieldItemData : DefenseItemData
    {
        public override EquipmentType EquipmentType => EquipmentType.Shield;
        public ShieldType ShieldType => shieldType;
        /// <summary>
        /// The properties are matched to fields by name, so the fields being declared in the other
        /// order has no effect.
        /// </summary>
        public Sprite SideShieldSprite => sideShield;
        public Sprite BackShieldSprite => backShield;
        
        [SerializeField] private Sprite backShield;
        [SerializeField] private Sprite sideShield;
        [SerializeField] private ShieldType shieldType;
    }
}
