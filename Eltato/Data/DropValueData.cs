/*
 * Describes what a drop yields: amounts of three coin kinds, fixed item stacks and object prefabs
 * to spawn. Separate entry types pair an item or an object with a percentage chance, and an item
 * entry also carries an amount range for randomized drops.
 */
using System;
using System.Collections.Generic;
using Eltato.AssetManagement;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Effects;
using Eltato.Projectiles;
using I2.Loc;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public class DropValueData : IDrop
    {
        public int BronzeCoins => bronzeCoins;
        public int SilverCoins => silverCoins;
        public int GoldCoins => goldCoins;
        public List<ItemDropValue> DroppedItems => droppedItems;
        public List<Transform> DroppedObjects => droppedObjects;
        
        [SerializeField, Range(0, 20)] private int bronzeCoins;
        [SerializeField, Range(0, 20)] private int silverCoins;
        [SerializeField, Range(0, 20)] private int goldCoins;
        [SerializeField] private List<ItemDropValue> droppedItems;
        [SerializeField] private List<Transform> droppedObjects;
        
        /// <summary>
        /// Leaves both lists unset, so an instance made in code with this constructor starts with
        /// null lists until serialization fills them.
        /// </summary>
        public DropValueData() {}

        public DropValueData(List<ItemDropValue> droppedItems)
        {
            // Keeps the caller's list itself rather than a copy, and starts the object list empty
            // so it is not null on this path.
            this.droppedItems = droppedItems;
            droppedObjects = new List<Transform>();
        }
    }

    [Serializable]
    public class ItemDropChance
    {
        public ItemData item;
        /// <summary>
        /// True only when the item implements IQuantifiable; a null item gives false.
        /// </summary>
        public bool Quantity => item is IQuantifiable;
        [Range(.01f, 100f)]
        public float chance = 25f;
        /// <summary>
        /// Minimum in x and maximum in y, defaulting to 1 and 10.
        /// </summary>
        public Vector2Int amountRange = new (1, 10);

    }

    [Serializable]
    public class ItemDropValue
    {
        public ItemData item;
        public bool Quantity => item is IQuantifiable;
        /// <summary>
        /// Limited to 1 to 100 in the inspector.
        /// </summary>
        [Range(1, 100)]
        public int amount = 1;
    }
    
    [Serializable]
    public class ObjectDropChance
    {
        public Transform droppedObject;
        [Range(.01f, 100f)]
        public float chance = 25f; // Percentage
    }
}
