/*
 * Bundles the player's status, physics, visual, action timing and starting inventory settings into
 * one editor-created asset, so callers reach each section through a single reference, for example
 * ActionWindow for the timing values. DefaultInventory lists the equipment slots, gold and extra
 * items the player starts with.
 */
using System;
using Eltato.BattleSystem;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Player", fileName = "PlayerSettings")]
    public class PlayerSettings : ScriptableObject
    {
        [SerializeField] private PlayerStatusSettings status;
        [SerializeField] private PlayerPhysicsSettings physics;
        [SerializeField] private PlayerVisualSettings visual;
        [SerializeField] private PlayerActionWindowSettings actionWindows;
        [SerializeField] private DefaultInventory defaultInventory;

        public PlayerActionWindowSettings ActionWindow => actionWindows;
        public PlayerVisualSettings Visual => visual;
        public DefaultInventory DefaultInventory => defaultInventory;
        public PlayerStatusSettings Status => status;
        public PlayerPhysicsSettings Physics => physics;
    }

    [Serializable]
    public class DefaultInventory
    {
        /// <summary>
        /// Unity serializes public fields without SerializeField, and any code holding this object
        /// can change them, which alters the shared asset's data.
        /// </summary>
        public WeaponItemData Weapon;
        public SubWeaponItemData SubWeapon;
        public ArrowItemData Arrow;
        public ShieldItemData Shield;
        public ArmorItemData Armor;
        public AccessoryItemData PrimaryAcessory;
        public AccessoryItemData SecondaryAcessory;
        public PotionItemData PrimaryPotion;
        public PotionItemData SecondaryPotion;
        /// <summary>
        /// Min(0) keeps starting gold from going negative in the inspector.
        /// </summary>
        [Min(0)] public int Gold;
        public System.Collections.Generic.List<ItemData> Items;
    }
}
