/*
 * Tracks player progression (level, XP, allocated attribute points, orbs) and derives the combat
 * stats from it. Base values from GameSettings, allocated points and equipment bonuses add up to
 * attribute totals. Those totals feed the max HP/MP/SP, critical chance and attribute damage.
 * UpdateArsenal pulls the equipment bonuses from the inventory and rescales the current pools so
 * their fill ratio is kept. Most mutators broadcast through
 * PlayerReference.InvokeUpdateAttributes. The class converts to and from PlayerStatusData for
 * saving, and a loaded instance needs CalculateNextLevelXP and UpdateArsenal before its derived
 * values are meaningful.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Data;
using UnityEngine;

namespace Eltato.Player.References
{
    public class PlayerAttributes
    {
        /// <summary>
        /// Orb counts indexed by (int)OrbType: index 0 feeds CalculateMaxHP, 1 feeds CalculateMaxMP
        /// and 2 feeds CalculateMaxSP.
        /// </summary>
        private int[] orbs = new int[3];
        /// <summary>
        /// The four attribute bonuses, criticalBonus and totalArmor are written only by
        /// UpdateArsenal from the inventory, so they stay zero until it runs.
        /// </summary>
        private int vitalityBonus = 0;
        private int strengthBonus = 0;
        private int dexterityBonus = 0;
        private int wisdomBonus = 0;
        private float criticalBonus = 0;
        private int totalArmor = 0;
        /// <summary>
        /// Applies only to max HP, after all flat terms are summed. It starts at 1 and
        /// ModifyMaxHPPercentage adds hundredths to it.
        /// </summary>
        private float maxHPMultiplier = 1f;

        public int Level { get; private set; }
        public int CurrentXP { get; private set; }
        public int AttributePoints { get; private set; }
        public int VitalityPoints { get; private set; }
        public int StrengthPoints { get; private set; }
        public int DexterityPoints { get; private set; }
        public int WisdomPoints { get; private set; }
        public int NextLevelXP { get; private set; }
        public int CurrentHP { get; set; }
        public float CurrentMP { get; set; }
        public float CurrentSP { get; set; }
        public float BonusHPRegen { get; private set; }
        /// <summary>
        /// SP and MP regen bonuses start at 1 while BonusHPRegen starts at 0; ModifyRegen adds
        /// fractions to each.
        /// </summary>
        public float BonusSPRegen { get; private set; } = 1f;
        public float BonusMPRegen { get; private set; } = 1f;
        /// <summary>
        /// Multipliers applied in CalculateDamageScale; 1 is neutral.
        /// </summary>
        public float PhysicalBoost { get; private set; } = 1f;
        public float MagicBoost { get; private set; } = 1f;

        public int BonusHP { get; private set; }
        public int BonusSP { get; private set; }
        public int BonusMP { get; private set; }

        public float ItemChanceMultiplier { get; private set; } = 1f;
        public float GoldChanceMultiplier { get; private set; } = 1f;

        /// <summary>
        /// Recomputed on every read from the current totals, bonuses and orbs; nothing is cached.
        /// </summary>
        public int MaxHP => CalculateMaxHP(VitalityTotal);
        public int MaxMP => CalculateMaxMP(WisdomTotal);
        public int MaxSP => CalculateMaxSP(StrengthTotal);

        /// <summary>
        /// These ratios divide by the max values. NextLevelXP is 0 until CalculateNextLevelXP runs,
        /// so XPPercentage is not meaningful before that.
        /// </summary>
        public float HPPercentage => (float)CurrentHP / MaxHP;
        public float MPPercentage => CurrentMP / MaxMP;
        public float SPPercentage => CurrentSP / MaxSP;
        public float XPPercentage => (float)CurrentXP / NextLevelXP;

        /// <summary>
        /// Base setting plus allocated points, without equipment bonuses. IsMaxAttribute uses
        /// these, so gear never counts toward the attribute cap.
        /// </summary>
        public int VitalityTotalPoints => Settings.BaseVitality + VitalityPoints;
        public int StrengthTotalPoints => Settings.BaseStrength + StrengthPoints;
        public int DexterityTotalPoints => Settings.BaseDexterity + DexterityPoints;
        public int WisdomTotalPoints => Settings.BaseWisdom + WisdomPoints;

        /// <summary>
        /// Full totals including equipment bonuses; these drive pools, crit and damage.
        /// </summary>
        public int VitalityTotal => VitalityTotalPoints + vitalityBonus;
        public int StrengthTotal => StrengthTotalPoints + strengthBonus;
        public int DexterityTotal => DexterityTotalPoints + dexterityBonus;
        public int WisdomTotal => WisdomTotalPoints + wisdomBonus;

        /// <summary>
        /// For example, DexterityTotal 10 with DexterityMultiplier 0.5 and criticalBonus 2 gives 10
        /// * 0.5 + 2 = 7.
        /// </summary>
        public float TotalCriticalChance => DexterityTotal * Settings.DexterityMultiplier + criticalBonus;

        public int Defense => totalArmor;

        /// <summary>
        /// Read from GameSettings on every access, so changed settings take effect immediately.
        /// </summary>
        private PlayerStatusSettings Settings => GameSettings.Player.Status;

        public void AddOrb(OrbType type)
        {
            // The enum value is used directly as an array index; a value outside 0..2 throws.
            orbs[(int)type]++;
        }

        public void AddAttribute(BaseAttribute attribute)
        {
            switch (attribute)
            {
                case BaseAttribute.Vitality:
                    this.VitalityPoints++;
                    break;
                case BaseAttribute.Strength:
                    this.StrengthPoints++;
                    break;
                case BaseAttribute.Dexterity:
                    this.DexterityPoints++;
                    break;
                case BaseAttribute.Wisdom:
                    this.WisdomPoints++;
                    break;
                default:
                    throw new System.NotImplementedException();
            }

            // Spending a point always costs exactly one, whichever attribute was raised.
            AttributePoints--;
            PlayerReference.InvokeUpdateAttributes();
        }

        public void ResetAttributes()
        {
            VitalityPoints = 0;
            StrengthPoints = 0;
            DexterityPoints = 0;
            WisdomPoints = 0;
            // One point is granted per level-up in AddXP starting from level 1, so the refund is
            // Level - 1. For example, level 5 gets 4 points back.
            AttributePoints = (Level - 1);
            PlayerReference.InvokeUpdateAttributes();
        }

        public void UpdateArsenal(InventoryController inventory)
        {
            // Ratios are captured before the bonuses change because MaxHP/MP/SP depend on them.
            // For example, 50/100 HP becomes 60 if the new bonus raises MaxHP to 120.
            float hpPercentage = this.HPPercentage;
            float mpPercentage = this.MPPercentage;
            float spPercentage = this.SPPercentage;

            vitalityBonus = inventory.GetBaseAttributeBonus(BaseAttribute.Vitality);
            strengthBonus = inventory.GetBaseAttributeBonus(BaseAttribute.Strength);
            dexterityBonus = inventory.GetBaseAttributeBonus(BaseAttribute.Dexterity);
            wisdomBonus = inventory.GetBaseAttributeBonus(BaseAttribute.Wisdom);
            criticalBonus = inventory.GetCriticalChance();
            totalArmor = inventory.GetArmor();
            // HP is an int, so the rescaled value is rounded; MP and SP stay float.
            CurrentHP = Mathf.RoundToInt(this.MaxHP * hpPercentage);
            CurrentMP = this.MaxMP * mpPercentage;
            CurrentSP = this.MaxSP * spPercentage;

            PlayerReference.InvokeUpdateAttributes();
        }

        public void AddXP(int xp)
        {
            // XP is added even at max level, but no level-up is processed then.
            CurrentXP += xp;

            if (Level >= Settings.MaxLevel)
            {
                return;
            }

            // At most one level is gained per call. For example, with NextLevelXP 100 and
            // CurrentXP 90, adding 250 gives 340, then 240 after one level-up; the rest waits for
            // the next AddXP call.
            if (CurrentXP >= NextLevelXP)
            {
                CurrentXP -= NextLevelXP;
                Level++;
                AttributePoints++;
                // Must run after Level++ so the threshold matches the new level before listeners
                // react.
                CalculateNextLevelXP();
                
                PlayerReference.InvokeLevelUp();
            }
        }

        public void CalculateNextLevelXP()
        {
            // The cast applies to the whole sum before subtracting 1. With BaseExperience 100,
            // ExperienceMultiplier 0.5 and ExperiencePower 2: level 1 gives (100 + 0 + 1) - 1 =
            // 100; level 2 gives (200 + 50 + 4) - 1 = 253.
            NextLevelXP = (int)((this.Level * Settings.BaseExperience) 
                                   + ((this.Level - 1) * Settings.BaseExperience * Settings.ExperienceMultiplier) 
                                   + Mathf.Pow(this.Level, Settings.ExperiencePower)) 
                                   - 1;
        }

        public bool IsMaxAttribute(BaseAttribute attribute)
        {
            switch (attribute)
            {
                case BaseAttribute.Vitality:
                    return VitalityTotalPoints >=  Settings.MaxAttributeLevel;
                case BaseAttribute.Strength:
                    return StrengthTotalPoints >= Settings.MaxAttributeLevel;
                case BaseAttribute.Dexterity:
                    return DexterityTotalPoints >= Settings.MaxAttributeLevel;
                case BaseAttribute.Wisdom:
                    return WisdomTotalPoints >= Settings.MaxAttributeLevel;
                default:
                    throw new System.NotImplementedException();
            }
        }
        
        public int GetAttributeDamage(PlayerDamageData playerDamage)
        {
            return this.CalculateDamageScale(playerDamage,this.StrengthTotal,this.DexterityTotal, this.WisdomTotal);
        }

        /// <summary>
        /// Takes the attribute values as parameters instead of reading the totals, so callers can
        /// pass values other than the current ones. Strength and Dexterity scale with
        /// PhysicalBoost, Wisdom with MagicBoost. For example, strength 20, PercentageScale 150,
        /// AttributeDamageMultiplier 2 and boost 1.1 give round(20 * 1.5 * 2 * 1.1) = 66.
        /// </summary>
        public int CalculateDamageScale(PlayerDamageData playerDamage, int strength, int dexterity, int wisdom)
        {
            int attribute;
            float boost;

            switch (playerDamage.ScaleAttribute)
            {
                case BaseAttribute.Strength:
                    attribute = strength;
                    boost = this.PhysicalBoost;
                    break;
                case BaseAttribute.Dexterity:
                    attribute = dexterity;
                    boost = this.PhysicalBoost;
                    break;
                case BaseAttribute.Wisdom:
                    attribute = wisdom;
                    boost = this.MagicBoost;
                    break;
                default:
                    throw new System.NotImplementedException();
            }

            return Mathf.RoundToInt(attribute * (playerDamage.PercentageScale/100f) * Settings.AttributeDamageMultiplier * boost);
        }

        public void ModifyMaxHPPercentage(float value)
        {
            // The value is a percent: 10 adds 0.1 to the multiplier. Current HP is only clamped
            // down when the max shrinks, never raised, and unlike ModifyAttributeBoost no update
            // event is raised.
            maxHPMultiplier += value * 0.01f;
            if (CurrentHP > MaxHP)
            {
                 CurrentHP = MaxHP;
            }
        }

        public void ModifyRegen(Eltato.BattleSystem.AttributePoints attributeType, float percentage)
        {
            // The percentage becomes a fraction added to the regen bonus, e.g. 25 adds 0.25.
            float increase = percentage * 0.01f;
            
            switch (attributeType)
            {
                case Eltato.BattleSystem.AttributePoints.Life:
                    BonusHPRegen += increase;
                    break;
                case Eltato.BattleSystem.AttributePoints.Mana:
                    BonusMPRegen += increase;
                    break;
                case Eltato.BattleSystem.AttributePoints.Stamina:
                    BonusSPRegen += increase;
                    break;
                default:
                    throw new NotImplementedException(attributeType.ToString());
            }
        }

        public void ModifyAttributeBoost(BoostModifier boostModifier, int value)
        {
            switch (boostModifier)
            {
                case BoostModifier.Physical:
                    // Physical and Magic take percents (10 adds 0.1); Heath, Mana and Stamina add
                    // the value as a flat amount to the max pool and clamp the current value down
                    // if it now exceeds the max.
                    this.PhysicalBoost += value * 0.01f;
                    break;
                case BoostModifier.Magic:
                    this.MagicBoost += value * 0.01f;
                    break;
                case BoostModifier.Heath:
                    this.BonusHP += value;
                    
                    if (CurrentHP > MaxHP)
                    {
                        CurrentHP = MaxHP;
                    }
                    
                    break;
                case BoostModifier.Mana:
                    this.BonusMP += value;
                    
                    if (CurrentMP > MaxMP)
                    {
                        CurrentMP = MaxMP;
                    }
                    
                    break;
                case BoostModifier.Stamina:
                    this.BonusSP += value;
                    
                    if (CurrentSP > MaxSP)
                    {
                        CurrentSP = MaxSP;
                    }
                    
                    break;
                default:
                    throw new System.NotImplementedException(boostModifier.ToString());
            }

            PlayerReference.InvokeUpdateAttributes();
        }

        public void ModifyItemDropChanceMultiplier(float value)
        {
            // Unlike the other modifiers, these two add the raw value without percent scaling.
            ItemChanceMultiplier += value;
        }

        public void ModifyGoldDropChanceMultiplier(float value)
        {
            GoldChanceMultiplier += value;
        }

        /// <summary>
        /// Both products are truncated to int separately, summed with BaseHP and BonusHP,
        /// multiplied by maxHPMultiplier and rounded up. For example, vitality 10 * 5 = 50 plus 2
        /// orbs * 10 = 20, base 100 and bonus 0 gives 170; with a multiplier of 1.5 that is 255.
        /// </summary>
        public int CalculateMaxHP(int vitalityTotal)
        {
            int realHP = (int)(orbs[0] * Settings.HealthOrbMultiplier);
            int finalHp = Mathf.CeilToInt(
                        ((int)(vitalityTotal * Settings.VitalityMultiplier) 
                        + realHP + Settings.BaseHP 
                        + BonusHP) 
                        * maxHPMultiplier);
            return finalHp;
        }

        public int CalculateMaxMP(int wisdomTotal)
        {
            // MP and SP follow the same pattern as HP but without a percentage multiplier; SP
            // scales with strength.
            int realMP = (int)(orbs[1] * Settings.ManaOrbMultiplier);
            return (int)(wisdomTotal * Settings.WisdomMultiplier) + realMP + Settings.BaseMP + BonusMP;
        }

        public int CalculateMaxSP(int strengthTotal)
        {
            int realSP = (int)(orbs[2] * Settings.StaminaOrbMultiplier);
            return (int)(strengthTotal * Settings.StrengthMultiplier) + realSP + Settings.BaseSP + BonusSP;
        }

        /// <summary>
        /// Same formula as TotalCriticalChance, with a dexterity delta and a crit delta added, so a
        /// change can be previewed without applying it.
        /// </summary>
        public float SimulateCriticalChance(int dexDiference, float criticalDiference)
        {
            return (this.DexterityTotal + dexDiference) * Settings.DexterityMultiplier + criticalBonus + criticalDiference;
        }
        
        public PlayerStatusData ConvertToSerializedData()
        {
            // Only progression fields are saved; current pools, boosts, regen, drop multipliers
            // and NextLevelXP are not. The orbs array is assigned by reference, so the save data
            // and this instance share it.
            return new PlayerStatusData
            {
                level = Level,
                currentXP = CurrentXP,
                attributePoints = AttributePoints,
                orbs = orbs,
                vitalityPoints = VitalityPoints,
                strengthPoints = StrengthPoints,
                dexterityPoints = DexterityPoints,
                wisdomPoints = WisdomPoints,
            };
        }

        /// <summary>
        /// Restores only the saved progression fields. NextLevelXP stays 0 and the equipment
        /// bonuses stay 0 until CalculateNextLevelXP and UpdateArsenal are called, and the current
        /// pools start at 0.
        /// </summary>
        public static implicit operator PlayerAttributes(PlayerStatusData data)
        {
            return new PlayerAttributes
            {
                Level = data.level,
                CurrentXP = data.currentXP,
                AttributePoints = data.attributePoints,
                orbs = data.orbs,
                VitalityPoints = data.vitalityPoints,
                StrengthPoints = data.strengthPoints,
                DexterityPoints = data.dexterityPoints,
                WisdomPoints = data.wisdomPoints
            };
        }
    }
    
    
}
