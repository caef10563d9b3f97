/*
 * Makes potions a stackable consumable with a limit from global settings and a list of effects
 * applied when drunk.
 */
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Data;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Potion", fileName = "NewPotionItemData")]
    public class PotionItemData : ConsumableItemData
    {
        public override EquipmentType EquipmentType => EquipmentType.Potion;
        public override Vector2Int Limit => GameSettings.Item.PotionsLimit;
        /// <summary>
        /// Always true, even when the drink list is empty.
        /// </summary>
        public override bool HasSpecialEffect => true;

        public List<PotionEffect> DrinkEffects => drinkEffects;
        /// <summary>
        /// SerializeReference keeps each effect's concrete PotionEffect subclass when the asset is
        /// saved.
        /// </summary>
        [Eltato.Shared.TypeSelection, SerializeReference, SerializeField] 
        private List<PotionEffect> drinkEffects = new();
    }
}
