/*
 * Serializable save structures for one game slot. GameSlotData groups play time, location,
 * discovered map positions and the player's status, appearance and inventory.
 * PlayerInventoryData's conversion builds a starting inventory from a DefaultInventory: it sorts
 * items into typed lists or count dictionaries, adds stack counts for equipped consumables, and
 * strips null and duplicate list entries. Refinable combat items are then registered at rank 1.
 * Custom JSON converters handle Vector2 lists and dictionaries keyed by item assets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Achievements;
using Eltato.Persistence.Converters;
using Eltato.Data;
using Newtonsoft.Json;
using UnityEngine;

namespace Eltato.Player.References
{
    [Serializable]
    public class GameSlotData
    {
        public float timePlayed;
        public DateTime lastTimePlayed;
        public string roomAddress;
        public float explorationRate;

        public Shared.Enums.GameArea gameArea;
        public Dictionary<Shared.Enums.GameArea, float> timePerArea;

        /// <summary>
        /// Vector2 needs a custom converter to serialize as a list element.
        /// </summary>
        [JsonConverter(typeof(Vector2EnumerableConverter))]
        public List<Vector2> discoveredSlots;
        public PlayerStatusData playerStatus;
        public PlayerCharacteristicData playerCharacteristic;
        public PlayerInventoryData playerInventory;

        /// <summary>
        /// Chains to the parameterless constructor first so the lists, status and area timers
        /// exist. Null characteristics are replaced with a default instance whose indices are all
        /// 0.
        /// </summary>
        public GameSlotData(PlayerInventoryData inventoryData, PlayerCharacteristicData characteristics) : this()
        {
            playerInventory = inventoryData;
            playerCharacteristic = characteristics ?? new ();
        }

        public GameSlotData()
        {
            discoveredSlots = new ();
            playerStatus = new PlayerStatusData();
            // The field is still null when passed here; the helper receives it together with 0f as
            // the starting time.
            timePerArea = Shared.ExtensionMethods.CollectionExtensions.GenerateEnumDictionary<Shared.Enums.GameArea, float>(timePerArea, 0f);
        }
    }
    
    /// <summary>
    /// One item per equipment slot; an inventory keeps two of these builds.
    /// </summary>
    public class PlayerBuildData
    {
        public WeaponItemData Weapon { get; set; }
        public SubWeaponItemData SubWeapon { get; set; }
        public ArrowItemData Arrow { get; set; }
        public ArmorItemData Armor { get; set; }
        public ShieldItemData Shield { get; set; }
        public AccessoryItemData PrimaryAcessory { get; set; }
        public AccessoryItemData SecondaryAcessory { get; set; }
        public PotionItemData PrimaryPotion { get; set; }
        public PotionItemData SecondaryPotion { get; set; }
    }

    [Serializable]
    public class PlayerCharacteristicData
    {
        public int appearenceIndex;
        public int skinIndex;
        public int hairIndex;

        public PlayerCharacteristicData()
        {
        }

        public PlayerCharacteristicData(int appearenceIndex, int skinIndex, int hairIndex)
        {
            this.appearenceIndex = appearenceIndex;
            this.skinIndex = skinIndex;
            this.hairIndex = hairIndex;
        }
    }

    [Serializable]
    public class PlayerInventoryData
    {
        public List<RelicItemData> RelicItems { get; set; } = new();
        public List<NoteItemData> NoteItems { get; set; } = new();
        public List<CombatItemData> CombatItems { get; set; } = new();

        /// <summary>
        /// Dictionaries keyed by item assets need the asset converter to serialize their keys.
        /// </summary>
        [JsonConverter(typeof(AssetManagement.AssetDictionarySerializerConverter<ItemData, int>))]
        public Dictionary<ItemData, int> RefinableItemsRank { get; set; } = new();
        [JsonConverter(typeof(AssetManagement.AssetDictionarySerializerConverter<CraftItemData, int>))]
        public Dictionary<CraftItemData, int> CraftItems { get; set; } = new();
        
        [JsonConverter(typeof(AssetManagement.AssetDictionarySerializerConverter<ConsumableItemData, int>))]
        public Dictionary<ConsumableItemData, int> ConsumableItems { get; set; } = new();
        
        public PlayerBuildData PrimaryBuild { get; set; }
        public PlayerBuildData SecondaryBuild { get; set; }
        
        public int Gold { get; set; }
        /// <summary>
        /// New inventories start on the primary build.
        /// </summary>
        public bool UsingPrimaryBuild { get; set; } = true ;

        public static implicit operator PlayerInventoryData(DefaultInventory defaultInventory)
        {
            // Equipped weapon, armor, shield and accessories are seeded into CombatItems even if
            // empty, because nulls and duplicates are removed later by ClearList. Sub-weapon,
            // arrow and potions become counted consumables below instead.
            PlayerInventoryData data = new PlayerInventoryData
            {
                Gold = defaultInventory.Gold,
                CombatItems = new List<CombatItemData>
                {
                    defaultInventory.Weapon,
                    defaultInventory.Armor,
                    defaultInventory.Shield,
                    defaultInventory.PrimaryAcessory,
                    defaultInventory.SecondaryAcessory
                },
                PrimaryBuild = new PlayerBuildData
                {
                    Weapon = defaultInventory.Weapon,
                    SubWeapon = defaultInventory.SubWeapon,
                    Arrow = defaultInventory.Arrow,
                    Armor = defaultInventory.Armor,
                    Shield = defaultInventory.Shield,
                    PrimaryAcessory = defaultInventory.PrimaryAcessory,
                    SecondaryAcessory = defaultInventory.SecondaryAcessory,
                    PrimaryPotion = defaultInventory.PrimaryPotion,
                    SecondaryPotion = defaultInventory.SecondaryPotion,
                },
                SecondaryBuild = new ()
            };

            ItemSettings itemSettings = GameSettings.Item;

            foreach (ItemData item in defaultInventory.Items)
            {
                // Types are matched in the order listed; items matching none of these cases are
                // skipped.
                switch (item)
                {
                    case RelicItemData relic:
                        data.RelicItems.Add(relic);
                        break;
                    case NoteItemData note:
                        data.NoteItems.Add(note);
                        break;
                    case CombatItemData combat:
                        data.CombatItems.Add(combat);
                        break;
                    case CraftItemData craft:
                        // Each occurrence of a craft item adds CraftingLimit.x, so an item listed
                        // twice gets 2 * CraftingLimit.x. Consumables add 1 per occurrence.
                        AddItemToDictionary(data.CraftItems, craft, itemSettings.CraftingLimit.x);
                        break;
                    case ConsumableItemData consumable:
                        AddItemToDictionary(data.ConsumableItems, consumable);
                        break;
                }
            }

            // The truth test skips empty slots. An equipped item also listed in Items has both
            // amounts added together.
            if (defaultInventory.Arrow)
            {
                AddItemToDictionary(data.ConsumableItems, defaultInventory.Arrow, itemSettings.ArrowsLimit.x);
            }

            if (defaultInventory.SubWeapon)
            {
                AddItemToDictionary(data.ConsumableItems, defaultInventory.SubWeapon, itemSettings.SubWeaponsLimit.x);
            }

            if (defaultInventory.PrimaryPotion)
            {
                AddItemToDictionary(data.ConsumableItems, defaultInventory.PrimaryPotion, itemSettings.PotionsLimit.x);
            }

            if (defaultInventory.SecondaryPotion)
            {
                AddItemToDictionary(data.ConsumableItems, defaultInventory.SecondaryPotion, itemSettings.PotionsLimit.x);
            }

            // Deduplication must happen before the refinable loop, because Dictionary.Add throws
            // on a key already present, e.g. a weapon that is both equipped and listed in Items.
            data.CombatItems = ClearList(data.CombatItems);
            data.RelicItems = ClearList(data.RelicItems);
            data.NoteItems = ClearList(data.NoteItems);

            foreach (CombatItemData combatItem in data.CombatItems)
            {
                if (combatItem is IRefinable)
                {
                    data.RefinableItemsRank.Add(combatItem, 1);
                }
            }
            
            return data;
        }

        

        /// <summary>
        /// Adds the key with the amount, or accumulates onto an existing count; the amount defaults
        /// to 1.
        /// </summary>
        private static void AddItemToDictionary<T>(Dictionary<T, int> dictionary, T key, int amount = 1) 
            where T : ItemData
        {

            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, amount);
            }
            else
            {
                dictionary[key] += amount;
            }
        }

        /// <summary>
        /// Nulls are removed first, then entries are grouped by instance ID, keeping the first
        /// occurrence of each in its original order.
        /// </summary>
        private static List<T> ClearList<T>(List<T> list) where T : ItemData
        {
            list.RemoveAll(i => i == null );
            return list.GroupBy(x=>x.GetInstanceID()).Select(y=>y.First()).ToList();
        }
    }

    [Serializable]
    public class PlayerStatusData
    {
        public int currentXP;
        public int attributePoints;
        public int vitalityPoints;
        public int strengthPoints;
        public int dexterityPoints;
        public int wisdomPoints;
        
        /// <summary>
        /// A fresh save starts at level 1 with zero attribute points; orbs has one slot per orb
        /// type, matching PlayerAttributes.
        /// </summary>
        public int level = 1;
        public int[] orbs = new int[3];
    }
}
