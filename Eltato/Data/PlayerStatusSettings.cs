/*
 * Holds the player's progression and combat tuning as one serializable block that Unity stores
 * inside whatever object owns it. Every value is a private serialized field with a matching
 * read-only property, so gameplay code can read the tuning but cannot change it. Values are
 * grouped into the experience-curve inputs, base HP/MP/SP, base attributes with their per-point
 * multipliers, stamina and mana costs and regeneration, and one blocking debuff. How the numbers
 * combine into final stats is decided by the code that reads them.
 */
using UnityEngine;

namespace Eltato.Data
{
    /// <summary>
    /// Field initializers here are only defaults for a new instance. Values saved in an asset
    /// replace them, and renaming a field loses its saved value.
    /// </summary>
    [System.Serializable]
    public class PlayerStatusSettings
    {
        [SerializeField] private int maxAttributeLevel = 50;

        // LEVEL & EXPERIENCE
        [SerializeField] private int maxLevel = 99;
        /// <summary>
        /// No formula combines these three here. Readers get them through the matching properties
        /// and apply them together with MaxLevel.
        /// </summary>
        [SerializeField] private int baseExperience = 100;
        [SerializeField] private float experiencePower = 2;
        [SerializeField] private float experienceMultiplier = 0.8f;

        // BASE STATUS
        [Min(1), SerializeField] private int baseHP = 25;
        [Min(1), SerializeField] private int baseMP = 25;
        [Min(1), SerializeField] private int baseSP = 25;
        
        // BASE ATTRIBUTES
        [Min(1), Space, SerializeField] private int baseVitality = 5;
        [Min(1), SerializeField] private int baseStrength= 5;
        [Min(1), SerializeField] private int baseDexterity= 5;
        [Min(1), SerializeField] private int baseWisdom = 5;

        // ATTRIBUTES MULTIPLIERS
        [Range(0, 10), Tooltip("HP"),SerializeField] private float vitalityMultiplier = 5;
        [Range(0, 10), Tooltip("Stamina"), SerializeField] private float strengthMultiplier = 5;
        [Range(0, 10), Tooltip("Critical Chance"), SerializeField] private float dexterityMultiplier = 0.5f;
        [Range(0, 10), Tooltip("MP"), SerializeField] private float wisdomMultiplier = 5;
        [Range(0, 10), Space, SerializeField] private float armorMultiplier = 2;
        [Range(0, 10), SerializeField] private float attributeDamageMultiplier = 1.5f;
        [Range(0, 10), SerializeField] private float criticalDamageMultiplier = 2;
        [Range(0, 10), SerializeField] private float staminaDamageMultiplier = 0.5f;
        [SerializeField] private float healthOrbMultiplier = 5;
        [SerializeField] private float manaOrbMultiplier = 5;
        [SerializeField] private float staminaOrbMultiplier = 5;   
        
        // STAMINA
        [Min(0), SerializeField] private int dashCost = 30;
        [Min(0), SerializeField] private int dodgeCost = 30;
        [Range(0,2), SerializeField] private float lowStaminaRegeneration = 1;
        [Range(0,2), SerializeField] private float defaultStaminaRegeneration = 0.25f;

        // MANA
        [Range(0, 2), SerializeField] private float defaultManaRegeneration = 0.25f;

        // DEBUFFS
        [Range(0,100) ,SerializeField] private float handBlockDamageTaken = 50;

        // LEVEL & EXPERIENCE
        public int MaxLevel => maxLevel;
        public int BaseExperience => baseExperience;
        public float ExperiencePower => experiencePower;
        public float ExperienceMultiplier => experienceMultiplier;

        // BASE STATUS
        public int BaseHP => baseHP;
        public int BaseMP => baseMP;
        public int BaseSP => baseSP;

        // BASE ATTRIBUTES
        public int BaseVitality => baseVitality;
        public int BaseStrength => baseStrength;
        public int BaseDexterity => baseDexterity;
        public int BaseWisdom => baseWisdom;

        // ATTRIBUTES MULTIPLIERS
        public float VitalityMultiplier => vitalityMultiplier;
        public float StrengthMultiplier => strengthMultiplier;
        public float DexterityMultiplier => dexterityMultiplier;
        public float WisdomMultiplier => wisdomMultiplier;
        public float AttributeDamageMultiplier => attributeDamageMultiplier;
        public float ArmorMultiplier => armorMultiplier;
        public float CriticalDamageMultiplier => criticalDamageMultiplier;
        public float StaminaDamageMultiplier => staminaDamageMultiplier;
        public float HealthOrbMultiplier => healthOrbMultiplier;
        public float ManaOrbMultiplier => manaOrbMultiplier;
        public float StaminaOrbMultiplier => staminaOrbMultiplier;

        // STAMINA
        public int DodgeCost => dodgeCost;
        public int DashCost => dashCost;
        public float DefaultStaminaRegeneration => defaultStaminaRegeneration;
        public float LowStaminaRegeneration => lowStaminaRegeneration;

        // MANA
        public float DefaultManaRgeneration => defaultManaRegeneration;

        // DEBUFFS
        public float HandBlockDamageTaken => handBlockDamageTaken;

        public int MaxAttributeLevel => maxAttributeLevel;
    }

}
