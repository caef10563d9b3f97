/*
 * Stores shop timing and stock: a default list of priced items, plus per-room groups that pair a
 * room name with its own priced item list. Odin's search filter calls ItemGroup.IsMatch to decide
 * which room groups to show.
 */
using Eltato.Shared.ExtensionMethods;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Store", fileName = "StoreSettings")]
    public class ShopSettings : ScriptableObject
    {
        [SerializeField] private float delayToSelectButton = 0.5f;

        /// <summary>
        /// The properties return these lists themselves, not copies, so a caller that changes one
        /// changes the asset's data.
        /// </summary>
        [Space, SerializeField] private List<ItemPrice> defaultItems = null;

        [Space,SerializeField] private List<ItemGroup> roomItems = null;

        public float DelayToSelectButton => delayToSelectButton;

        public List<ItemPrice> DefaultItems => defaultItems;
        public List<ItemGroup> RoomItems => roomItems;
    }

    #region Support Classes
    [Serializable]
    public class ItemGroup : ISearchFilterable
    {
        public string roomName;
        [Space]
        public List<ItemPrice> items;

        public bool IsMatch(string searchString)
        {
            return searchString.ContainsOtherString(roomName);
        }
    }
    [Serializable]
    public class ItemPrice
    {
        public ItemData item;
        [Range(0, 100000)]
        public int price;
    }
    #endregion
}
