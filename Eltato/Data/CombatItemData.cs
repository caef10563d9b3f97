/*
 * Builds the middle layers of the equipment hierarchy. Every piece of equipment has a slot type
 * and a list of effects of mixed subclasses. Combat gear adds four attribute bonuses and a
 * critical chance. Defense gear adds armor and a refinement recipe, and consumables add a quantity
 * limit that each subclass supplies.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace Eltato.Data
{
    public abstract class EquipmentItemData : BasicItemData
    {
        public abstract EquipmentType EquipmentType { get; }
        
        /// <summary>
        /// Only the effect list counts here; weapons, arrows, potions and sub-weapons override this
        /// to count their own effect sources as well.
        /// </summary>
        public virtual bool HasSpecialEffect => equipmentEffects.Count > 0;
        
        public LocalizedString SpecialEffectDescription => specialEffectDescription;
        public List<EquipmentEffect> EquipmentEffects => equipmentEffects;
        
        [SerializeField] private LocalizedString specialEffectDescription;
        
        /// <summary>
        /// SerializeReference lets the list hold instances of different EquipmentEffect subclasses,
        /// each saved with its concrete type.
        /// </summary>
        [Eltato.Shared.TypeSelection, SerializeReference, SerializeField] 
        private List<EquipmentEffect> equipmentEffects = new();
    }
    
    public abstract class CombatItemData : EquipmentItemData
    {
        public int Vitality => vitality;
        public int Strength => strength;
        public int Dexterity => dexterity;
        public int Wisdom => wisdom;
        public float CriticalChance => criticalChance;
        
        [SerializeField] private int vitality;
        [SerializeField] private int strength;
        [SerializeField] private int dexterity;
        [SerializeField] private int wisdom;
        [SerializeField] private float criticalChance;
    }
    
    public abstract class DefenseItemData : CombatItemData, IRefinable
    {
        public int Armor => armor;
        public RefinementRecipe RefinementRecipe => refinementRecipes;

        [SerializeField] private int armor;
        [SerializeField] private RefinementRecipe refinementRecipes;
    }

    public abstract class ConsumableItemData : EquipmentItemData, IQuantifiable
    {
        public abstract Vector2Int Limit { get; }
    }
}
