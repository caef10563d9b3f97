/*
 * Maps equipment slots to equipment types and looks up the ingredients needed to refine an item to
 * a given rank, as extension methods on SlotType and ItemData.
 */
using System.Collections.Generic;
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.References
{
    public static class ItemExtensions
    {
        public static EquipmentType ConvertSlotToEquipment(this SlotType slotType)
        {
            switch (slotType)
            {
                case SlotType.Weapon:
                    return EquipmentType.Weapon;
                case SlotType.SubWeapon:
                    return EquipmentType.SubWeapon;
                case SlotType.Arrow:
                    return EquipmentType.Arrow;
                case SlotType.Armor:
                    return EquipmentType.Armor;
                case SlotType.Shield:
                    return EquipmentType.Shield;
                // Both accessory slots map to the same Acessory type, and both potion slots below
                // map to Potion, so this mapping cannot be reversed to recover a single slot.
                case SlotType.PrimaryAcessory:
                    return EquipmentType.Acessory;
                case SlotType.SecondaryAcessory:
                    return EquipmentType.Acessory;
                case SlotType.PrimaryPotion:
                    return EquipmentType.Potion;
                case SlotType.SecondaryPotion:
                    return EquipmentType.Potion;
                // Any slot not listed above throws instead of returning a fallback type.
                default:
                    throw new System.NotImplementedException();
            }
        }

        public static List<CraftIngredient> GetRefineIngredients(this ItemData item, int rank)
        {
            // Rank is 1-based: rank 1 reads recipe index 0. The item must implement IRefinable,
            // because `as` yields null otherwise and the member access then throws. Rank must also
            // lie within 1 to the recipe count.
            return (item as IRefinable).RefinementRecipe[rank - 1].ingredients;
        }
    }
}
