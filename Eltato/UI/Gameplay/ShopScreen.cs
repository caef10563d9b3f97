/*
 * Sells items for gold through a pooled list. On enable it builds the offer from the default items
 * plus the room item sets named in saved data, leaving out single items the player already owns.
 * Each row's gold display is kept current through PlayerReference.OnUpdateGold until the screen is
 * disabled. Stackable items open a quantity selection on their row, while other items are bought
 * at once and their row is removed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eltato.Audio;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.Persistence;
using Eltato.Player.References;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Eltato.UI.Gameplay
{
    public class ShopScreen : MonoBehaviour, IListController<ListShopItem>
    {
        [SerializeField] private AutoScroll autoScroll;
        [SerializeField] private ItemInfoPanel itemInfoPanel;

        [Header("SFX")]
        [SerializeField] private UISounds uiSounds;
        [SerializeField] private SoundReference openShopSound;
        [SerializeField] private SoundReference closeShopSound;
        [SerializeField] private SoundReference confirmedPurchase;
        [SerializeField] private SoundReference purchaseNotAllowed;

        [Header("Prefabs")]
        [SerializeField] private ListShopItem listShopItem;

        private InventoryController Inventory => PlayerReference.Inventory;
        private ShopSettings Settings => GameSettings.Shop;
        private int PlayerGold => Inventory.Gold;

        const string Pollo = "Pollo";

        private readonly List<ListShopItem> list = new List<ListShopItem>();

        private void OnEnable()
        {
            openShopSound.PlaySound();
            CreateItemList();
            UpdatePlayerGold(PlayerGold);
            
            PlayerReference.OnUpdateGold += UpdatePlayerGold;
            // Selection waits for the configured delay; nothing is selected when the list is empty.
            StartCoroutine(DelayToSelect());
        }

        IEnumerator DelayToSelect()
        {
            yield return new WaitForSeconds(Settings.DelayToSelectButton);
            if (list.Count == 0)
                yield break;
            EventSystem.current.SetSelectedGameObject(list[0].gameObject);
            SelectListItem(list[0]);
        }

        private void OnDisable()
        {
            closeShopSound.PlaySound();
            PlayerReference.OnUpdateGold -= UpdatePlayerGold;
            
            foreach (var item in list)
                item.ReturnToPool();
            list.Clear();
        }

        private void CreateItemList()
        {
            // Loads the list of room names saved under the Pollo key, or an empty list if nothing
            // was saved. Only RoomItems entries whose roomName is in this list add their items.
            var keys = PersistenceManager.Load(Pollo, new List<string>());
            var playerItems = Inventory.GetAllSingleItem();
            
            IEnumerable<ItemPrice> allItems = 
                Settings.RoomItems.Where(i => keys.Contains(i.roomName))
                    .SelectMany(i => i.items).Concat(Settings.DefaultItems)
                    .Where(i => !playerItems.ContainsItem(i.item))
                    .OrderBy(i => i.price).OrderBy(i => i.item.GetType().Name);
            
            foreach (var item in allItems.ToList())
            {
                var shopItem = ObjectPool.SpawnPooledObject(listShopItem, autoScroll.Content);
                shopItem.Setup(this, item, autoScroll);
                shopItem.SetPrice(item.price);
                list.Add(shopItem);
            }
        }

        private void UpdatePlayerGold(int playerGold)
        {
            foreach (var item in list)
                item.UpdatePlayerGold(playerGold);
        }

        public void SelectListItem(ListShopItem itemList)
        {
            itemInfoPanel.ShowItemDetails(itemList.Item.item);
        }
        
        public void SubmitListItem(ListShopItem itemList)
        {
            // For a stackable item, one unit must be affordable and some stock space must be left
            // before the row opens its quantity selection. No gold is spent at this point.
            if (itemList.Item.item is IQuantifiable)
            {
                int availableStockSpace = Inventory.GetAvailableStockSpace(itemList.Item.item);

                if (PlayerGold < itemList.Item.price)
                {
                    purchaseNotAllowed.PlaySound();
                    return;
                }
                
                if (availableStockSpace == 0)
                {
                    purchaseNotAllowed.PlaySound();
                    itemInfoPanel.PulseStock();
                    return;
                }
                
                itemList.SelectQuantity();
                uiSounds.OnSubmit();
                return;
            }

            // If RemoveGold returns false, the price was not taken, so no item is added.
            if (!Inventory.RemoveGold(itemList.Item.price))
            {
                purchaseNotAllowed.PlaySound();
                return;
            }
            
            Inventory.AddItem(itemList.Item.item, 1);
            // The index is read before the row is removed, so the selection lands on the row that
            // takes its place, or on the previous row if the last one was bought. With 4 rows,
            // buying index 3 leaves 3 rows and selects index 2.
            int index = list.IndexOf(itemList);
            list.Remove(itemList);
            itemList.ReturnToPool();

            confirmedPurchase.PlaySound();
            
            // Buying the only item leaves the list empty, so there is nothing to select.
            if (list.Count == 0)
                return;

            if (index == list.Count)
                index--;

            EventSystem.current.SetSelectedGameObject(list[index].gameObject);
        }

        public void SubmitMultipleItems(ListShopItem itemList, int quantity)
        {
            // The total cost is price times quantity, so 3 units at 20 gold take 60 gold. The row
            // stays in the list and is reselected.
            Inventory.RemoveGold(itemList.Item.price * quantity);
            Inventory.AddItem(itemList.Item.item, quantity);
            confirmedPurchase.PlaySound();
            
            int lastIndex = list.IndexOf(itemList);
            EventSystem.current.SetSelectedGameObject(list[lastIndex].gameObject);
        }

        public void CancelListItem()
        {
            // The selection is cleared before disabling. OnDisable then returns all rows to the
            // pool and stops listening for gold updates.
            EventSystem.current.SetSelectedGameObject(null);
            gameObject.SetActive(false);
        }
    }
}
