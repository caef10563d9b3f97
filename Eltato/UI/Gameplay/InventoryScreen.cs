/*
 * Drives the inventory screen. Each time it is enabled, it spawns pooled rows for craft items with
 * quantities in the left panel and for relics in the right panel. On disable it returns the rows
 * to the pool and clears both lists. A UIInputs instance is switched on only while the screen is
 * enabled. Horizontal moves switch panels, and vertical moves step through the focused panel by
 * its stored index. Row callbacks show item details, and submit or cancel plays a sound and closes
 * the screen at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.ObjectPooling;
using Eltato.Player.References;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;

namespace Eltato.UI.Gameplay
{
    public class InventoryScreen : MonoBehaviour, IListController<ListQuantityItem>, IListController<ListBasicItem>
    {
        [SerializeField] private Image icon;
        [SerializeField] private TextMeshProUGUI itemName;
        [SerializeField] private TextMeshProUGUI description;
        [SerializeField] private TextMeshProUGUI relicPower;
        [SerializeField] private GameObject craftSelection;
        [SerializeField] private GameObject relicSelection;
        [SerializeField] private GameObject itemInfoPanel;
        
        [Space]
        [SerializeField] private UISounds uiSounds;
        [SerializeField] private AutoScroll craftAutoScroll;
        [SerializeField] private AutoScroll relicAutoScroll;

        [Header("Prefabs")]
        [SerializeField] private ListQuantityItem listCraftItemPrefab;
        [SerializeField] private ListBasicItem listRelicItemPrefab;

        [Header("Events")]
        [SerializeField] private UnityEvent onCloseScreen;

        private UIInputs uiInputs;

        private readonly List<ListQuantityItem> craftList = new List<ListQuantityItem>();
        private readonly List<ListBasicItem> relicList = new List<ListBasicItem>();

        /// <summary>
        /// Stored row index per panel; both reset to 0 on enable and survive panel switches, so
        /// returning to a panel reselects its last row.
        /// </summary>
        private int craftIndex;
        private int relicIndex;

        /// <summary>
        /// True while the craft (left) panel has focus, false for the relic (right) panel; it picks
        /// the list that vertical moves step through.
        /// </summary>
        private bool craftSide;

        /// <summary>
        /// A panel takes focus only when its list is non-empty, which keeps list[index] in
        /// SelectLeftPanel and SelectRightPanel in range.
        /// </summary>
        private bool RightAvailable => relicList.Count > 0;

        private bool LeftAvailable => craftList.Count > 0;

        private InventoryController Inventory => PlayerReference.Inventory;

        private void Awake()
        {
            uiInputs = new UIInputs(active: false);
            
            uiInputs.OnSubmitPressed += SubmitListItem;
            uiInputs.OnCancel += CancelListItem;
            uiInputs.OnMove += OnMove;
        }

        private void OnDestroy()
        {
            uiInputs.Dispose();
        }

        private void OnEnable()
        {
            Dictionary<CraftItemData, int> craftItems = Inventory.GetAllCraftItems();
            List<RelicItemData> relicItems = Inventory.GetAllRelics();

            // ToDictionary makes a copy, and the IEnumerable type makes Reverse bind to the LINQ
            // extension, so rows appear in reverse enumeration order.
            IEnumerable<KeyValuePair<CraftItemData, int>> craftItemsReversed = craftItems.ToDictionary(c => c.Key, c => c.Value);

            craftItemsReversed = craftItemsReversed.Reverse();
            
            foreach ((CraftItemData item, int quantity) in craftItemsReversed)
            {
                ListQuantityItem spawnedObj = ObjectPool.SpawnPooledObject(listCraftItemPrefab, craftAutoScroll.Content);

                spawnedObj.Setup(this, item, craftAutoScroll);
                spawnedObj.SetQuantity(quantity);

                craftList.Add(spawnedObj);
            }

            // ToList copies, so the in-place List.Reverse below leaves the list returned by the
            // inventory unchanged.
            relicItems = relicItems.ToList();
            relicItems.Reverse();

            foreach (RelicItemData relic in relicItems)
            {
                ListBasicItem spawnedObj = ObjectPool.SpawnPooledObject(listRelicItemPrefab, relicAutoScroll.Content);

                spawnedObj.Setup(this, relic, relicAutoScroll);

                relicList.Add(spawnedObj);
            }
            
            // Input is switched on only after both lists are built.
            uiInputs.SetActive();

            craftIndex = 0;
            relicIndex = 0;
            
            icon.gameObject.SetActive(true);
            itemInfoPanel.SetActive(LeftAvailable || RightAvailable);

            // Focus goes to craft items first, then relics; with both empty the details are
            // blanked and both selection markers hidden.
            if (LeftAvailable)
            {
                SelectLeftPanel();
            }
            else if (RightAvailable)
            {
                SelectRightPanel();
            }
            else
            {
                itemName.text = string.Empty;
                description.text = string.Empty;
                relicPower.text = string.Empty;
                icon.gameObject.SetActive(false);

                craftSelection.SetActive(false);
                relicSelection.SetActive(false);
            }
        }

        private void OnDisable()
        {
            // Input stops before the rows go back to the pool; the cleared lists make the next
            // OnEnable rebuild from the current inventory.
            uiInputs.SetActive(false);
            
            foreach (ListBasicItem spawnedObj in relicList)
            {
                spawnedObj.ReturnToPool();
            }
            
            foreach (ListQuantityItem spawnedObj in craftList)
            {
                spawnedObj.ReturnToPool();
            }
            
            craftList.Clear();
            relicList.Clear();
        }

        /// <summary>
        /// Any nonzero x only tries a panel switch, so vertical steps need x exactly 0; switching
        /// to a focused or empty panel does nothing.
        /// </summary>
        private void OnMove(Vector2 move)
        {
            if (move.x < 0)
            {
                if (!craftSide && LeftAvailable)
                {
                    SelectLeftPanel();
                }
            }
            else if (move.x > 0)
            {
                if (craftSide && RightAvailable)
                {
                    SelectRightPanel();
                }
            }
            else if (move.y != 0)
            {
                bool up = move.y > 0;
                
                if (craftSide)
                {
                    VerticalNavigation(craftList, ref craftIndex, up);
                }
                else
                {
                    VerticalNavigation(relicList, ref relicIndex, up);
                }
            }
        }

        /// <summary>
        /// Steps the ref index one row and selects it, stopping at the ends without wrapping: with
        /// 3 rows at index 2, a down move keeps 2.
        /// </summary>
        private void VerticalNavigation<T>(List<T> list, ref int index, bool up) where T : MonoBehaviour
        {
            if (up)
            {
                if (index == 0) return;

                index--;
            }
            else
            {
                if (index == list.Count - 1) return;

                index++;
            }

            EventSystem.current.SetSelectedGameObject(list[index].gameObject);
        }

        private void SelectLeftPanel()
        {
            craftSide = true;
            
            craftSelection.SetActive(craftSide);
            relicSelection.SetActive(!craftSide);

            EventSystem.current.SetSelectedGameObject(craftList[craftIndex].gameObject);
        }

        private void SelectRightPanel()
        {
            craftSide = false;
            
            craftSelection.SetActive(craftSide);
            relicSelection.SetActive(!craftSide);

            EventSystem.current.SetSelectedGameObject(relicList[relicIndex].gameObject);
        }

        public void SelectListItem(ListQuantityItem itemList)
        {
            DisplayItem(itemList.Item);
        }

        public void SubmitListItem(ListQuantityItem itemList)
        {
            SubmitListItem();
        }

        public void SelectListItem(ListBasicItem itemList)
        {
            DisplayItem(itemList.Item);
        }

        public void SubmitListItem(ListBasicItem itemList)
        {
            SubmitListItem();
        }

        /// <summary>
        /// Cancel and submit both close the screen and differ only in the sound played.
        /// </summary>
        public void CancelListItem()
        {
            uiSounds.OnCancel();
            StartCoroutine(InputDelay());
        }

        public void SubmitListItem()
        {
            uiSounds.OnSubmit();
            StartCoroutine(InputDelay());
        }

        /// <summary>
        /// onCloseScreen fires after WaitForEndOfFrame, so its listeners run at frame end rather
        /// than inside the input or row callback.
        /// </summary>
        private IEnumerator InputDelay()
        {
            yield return new WaitForEndOfFrame();
            onCloseScreen.Invoke();
        }

        private void DisplayItem(ItemData item)
        {
            icon.sprite = item.MenuSprite;
            itemName.text = item.ItemName;
            description.text = item.Description;
            // Only relics have a power line; other items clear it so a previous relic's text does
            // not remain.
            relicPower.text = item is RelicItemData relic ? relic.RelicPower : string.Empty;
        }
    }
}
