/*
 * A drop table: coin ranges and items and objects that each drop with their own percentage
 * chance. Built from a table, it rolls one drop: coins in their ranges, and (when the dropper
 * drops them at all) each item or object whose chance comes up, items in their amount range. The
 * player's drop multipliers (raised by equipment effects) scale the coins and the items' chances.
 */
using System;
using System.Collections.Generic;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Eltato.Data
{
    [Serializable]
    public class DropChanceData : IDrop
    {
        public int BronzeCoins => bronzeCoins;
        public int SilverCoins => silverCoins;
        public int GoldCoins => goldCoins;
        public List<ItemDropValue> DroppedItems => droppedItems;
        public List<Transform> DroppedObjects => droppedObjects;

        /// <summary>
        /// Minimum in x and maximum in y, both included.
        /// </summary>
        [SerializeField] private Vector2Int bronzeCoinsRange;
        [SerializeField] private Vector2Int silverCoinsRange;
        [SerializeField] private Vector2Int goldCoinsRange;
        [SerializeField] private List<ItemDropChance> itemChances = new List<ItemDropChance>();
        [SerializeField] private List<ObjectDropChance> objectChances = new List<ObjectDropChance>();

        private int bronzeCoins;
        private int silverCoins;
        private int goldCoins;
        private List<ItemDropValue> droppedItems = new List<ItemDropValue>();
        private List<Transform> droppedObjects = new List<Transform>();

        public DropChanceData() {}

        public DropChanceData(DropChanceData chances, bool dropItems, bool dropObjects)
        {
            float goldMultiplier = PlayerReference.Attributes.GoldChanceMultiplier;
            bronzeCoins = Mathf.RoundToInt(chances.bronzeCoinsRange.RandomRange() * goldMultiplier);
            silverCoins = Mathf.RoundToInt(chances.silverCoinsRange.RandomRange() * goldMultiplier);
            goldCoins = Mathf.RoundToInt(chances.goldCoinsRange.RandomRange() * goldMultiplier);

            if (dropItems)
            {
                foreach (var itemChance in chances.itemChances)
                {
                    if (!Happens(itemChance.chance * PlayerReference.Attributes.ItemChanceMultiplier)) continue;
                    // Only a stackable item drops in an amount; any other drops once.
                    int amount = itemChance.Quantity ? itemChance.amountRange.RandomRange() : 1;
                    droppedItems.Add(new ItemDropValue { item = itemChance.item, amount = amount });
                }
            }

            if (dropObjects)
            {
                foreach (var objectChance in chances.objectChances)
                {
                    if (Happens(objectChance.chance)) droppedObjects.Add(objectChance.droppedObject);
                }
            }
        }

        /// <summary>
        /// The chance is a percentage: 25 comes up about once in four rolls, 100 always.
        /// </summary>
        private static bool Happens(float chance) => Random.Range(0f, 100f) < chance;
    }
}
