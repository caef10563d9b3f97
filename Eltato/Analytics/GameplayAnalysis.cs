/*
 * Snapshots the player's stats and both equipment builds when a payload is constructed, so each
 * derived payload carries the state from the moment it is created rather than from when it is
 * sent. Subclasses only add their own fields and their event, and AnalyticsManager then reads
 * every public writable property by reflection and sends it under its name with the first letter
 * lowercased. Only int, float and string properties appear here. A string left null is sent as an
 * empty string, and a null value of any other type makes the send throw.
 */
using UnityEngine;
using Eltato.Player.References;

namespace Eltato.Analytics
{
    public abstract class GameplayAnalysis : IAnalyticData
    {
        /// <summary>
        /// This property is get-only, so the reflection filter on writable properties keeps it out
        /// of the sent fields; the event name is passed separately.
        /// </summary>
        public abstract AnalyticEvent Event { get; }

        // Status
        public int PlayerGold { get; set; }
        /// <summary>
        /// Each property name, with its first letter lowercased, is the key it is sent under; for
        /// example, MaxHP becomes maxHP.
        /// </summary>
        public int PlayerLevel { get; set; }
        public int DistributedVitalityPoints { get; set; }
        public int DistributedStrengthPoints { get; set; }
        public int DistributedDexterityPoints { get; set; }
        public int DistributedWisdomPoints { get; set; }
        public int MaxHP { get; set; }
        public int MaxMP { get; set; }
        public int MaxSP { get; set; }
        public int TotalVitality { get; set; }
        public int TotalStrength { get; set; }
        public int TotalDexterity { get; set; }
        public int TotalWisdom { get; set; }
        public int Defense { get; set; }
        public float CriticalChance { get; set; }
        public int PhysicalAttack { get; set; }
        public int MagicAttack { get; set; }

        // Primary Inventory
        public string CurrentBuildClass { get; set; }
        public string CurrentWeapon { get; set; }
        public int CurrentWeaponRank { get; set; }
        public string CurrentSubWeapon { get; set; }
        public string CurrentArrow { get; set; }

        public string CurrentArmor { get; set; }
        public int CurrentArmorRank { get; set; }
        public string CurrentShield { get; set; }
        public int CurrentShieldRank { get; set; }

        public string CurrentPrimaryAcessory { get; set; }
        public string CurrentSecondaryAcessory { get; set; }
        public string CurrentPrimaryPotion { get; set; }
        public string CurrentSecondaryPotion { get; set; }


        // Secondary Inventory
        public string OtherBuildClass { get; set; }
        public string OtherWeapon { get; set; }
        public int OtherWeaponRank { get; set; }
        public string OtherSubWeapon { get; set; }
        public string OtherArrow { get; set; }

        public string OtherArmor { get; set; }
        public int OtherArmorRank { get; set; }
        public string OtherShield { get; set; }
        public int OtherShieldRank { get; set; }

        public string OtherPrimaryAcessory { get; set; }
        public string OtherSecondaryAcessory { get; set; }
        public string OtherPrimaryPotion { get; set; }
        public string OtherSecondaryPotion { get; set; }

        /// <summary>
        /// Initialize all gameplay relevant parameters
        /// </summary>
        public GameplayAnalysis() 
        {
            // Any payload built through this constructor reads PlayerReference, so it depends on
            // the player's attributes and inventory being set up at that moment.
            var attributes = PlayerReference.Attributes;
            var inventory = PlayerReference.Inventory;
            var allInventory = inventory.GetInventory();

            PlayerGold = inventory.Gold;
            PlayerLevel = attributes.Level;
            DistributedVitalityPoints = attributes.VitalityPoints;
            DistributedStrengthPoints = attributes.StrengthPoints;
            DistributedDexterityPoints = attributes.DexterityPoints;
            DistributedWisdomPoints = attributes.WisdomPoints;
            MaxHP = attributes.MaxHP;
            MaxMP = attributes.MaxMP;
            MaxSP = attributes.MaxSP;
            TotalVitality = attributes.VitalityTotal;
            TotalStrength = attributes.StrengthTotal;
            TotalDexterity = attributes.DexterityTotal;
            TotalWisdom = attributes.WisdomTotal;
            Defense = attributes.Defense;
            CriticalChance = attributes.TotalCriticalChance;
            // Only the y component of each damage value is kept as the attack figure.
            PhysicalAttack = inventory.GetPhysicalDamage().y;
            MagicAttack = inventory.GetMagicDamage().y;


            // Current means the build in use: when UsingPrimaryBuild is false, the Current fields
            // describe SecondaryBuild and the Other fields describe PrimaryBuild.
            var inventoryPrimary = allInventory.UsingPrimaryBuild ? allInventory.PrimaryBuild : allInventory.SecondaryBuild;
            var inventorySecondary = allInventory.UsingPrimaryBuild ? allInventory.SecondaryBuild : allInventory.PrimaryBuild;

            // The null-conditional covers the whole chain, so an empty weapon slot yields null
            // here rather than a class name. Empty slots in the lines below likewise give null
            // names, which are sent as empty strings.
            CurrentBuildClass = inventoryPrimary.Weapon?.WeaponClass.ToString();
            CurrentWeapon = inventoryPrimary.Weapon?.name;
            // Ranks come from the inventory rather than from the item, and the slot's item is
            // passed as it stands, null included.
            CurrentWeaponRank = inventory.GetEquipmentRank(inventoryPrimary.Weapon);
            CurrentArmor = inventoryPrimary.Armor?.name;
            CurrentArmorRank = inventory.GetEquipmentRank(inventoryPrimary.Armor);
            CurrentShield = inventoryPrimary.Shield?.name;
            CurrentShieldRank = inventory.GetEquipmentRank(inventoryPrimary.Shield);
            CurrentSubWeapon = inventoryPrimary.SubWeapon?.name;
            CurrentArrow = inventoryPrimary.Arrow?.name;
            CurrentPrimaryAcessory = inventoryPrimary.PrimaryAcessory?.name;
            CurrentSecondaryAcessory = inventoryPrimary.SecondaryAcessory?.name;
            CurrentPrimaryPotion = inventoryPrimary.PrimaryPotion?.name;
            CurrentSecondaryPotion = inventoryPrimary.SecondaryPotion?.name;

            // The same mapping is applied to the build not in use, so both builds are reported on
            // every gameplay event.
            OtherBuildClass = inventorySecondary.Weapon?.WeaponClass.ToString();
            OtherWeapon = inventorySecondary.Weapon?.name;
            OtherWeaponRank = inventory.GetEquipmentRank(inventorySecondary.Weapon);
            OtherArmor = inventorySecondary.Armor?.name;
            OtherArmorRank = inventory.GetEquipmentRank(inventorySecondary.Armor);
            OtherShield = inventorySecondary.Shield?.name;
            OtherShieldRank = inventory.GetEquipmentRank(inventorySecondary.Shield);
            OtherSubWeapon = inventorySecondary.SubWeapon?.name;
            OtherArrow = inventorySecondary.Arrow?.name;
            OtherPrimaryAcessory = inventorySecondary.PrimaryAcessory?.name;
            OtherSecondaryAcessory = inventorySecondary.SecondaryAcessory?.name;
            OtherPrimaryPotion = inventorySecondary.PrimaryPotion?.name;
            OtherSecondaryPotion = inventorySecondary.SecondaryPotion?.name;
        }
    }
}
