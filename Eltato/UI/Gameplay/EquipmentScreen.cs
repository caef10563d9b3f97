/*
 * Runs the equipment menu in two modes chosen each time it opens. Out of combat the player browses
 * the slots of the active build and switches builds with horizontal input or the switch button.
 * Submitting a slot fills a list with pooled entries for that slot's equipment type, which calls
 * back here to preview, equip or cancel before the slots panel returns. In combat only a read-only
 * overlay shows, and submit or cancel close the screen at the end of the frame. currentSlot is the
 * shared state: SelectSlot sets it, and equipping and reselection use it.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;
using I2.Loc;

using Eltato.ObjectPooling;
using Eltato.Data;
using Eltato.Audio;
using Eltato.Inputs;
using Eltato.Player.References;

namespace Eltato.UI.Gameplay
{
    public class EquipmentScreen : SerializedMonoBehaviour, IListController<ListEquipmentItem>
    {
        private InventoryController Inventory => PlayerReference.Inventory;
        private bool PlayerInCombat => PlayerReference.PlayerInCombat;
        private bool ShowingPrimaryBuild => Inventory.UsingPrimaryBuild;
        /// <summary>
        /// The slots panel is hidden while the item list is open, so builds cannot change
        /// mid-selection.
        /// </summary>
        private bool CantSwitchWeapon => PlayerInCombat || !equipmentSlots.activeInHierarchy;

        /// <summary>
        /// UpdateBuild and DisplayEquipmentSlots index this map by currentSlot, and
        /// UpdateEquipmentSlots by Shield; any key they use must be present or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        [SerializeField] private Dictionary<SlotType, EquipmentSlot> slots = new Dictionary<SlotType, EquipmentSlot>();
        [SerializeField] private UISounds uiSounds = null;

        [SerializeField] private GameObject combatScreen = null;
        [SerializeField] private GameObject equipmentSlots = null;

        [SerializeField] private GameObject equipmentSelector = null;
        [SerializeField] private Localize equipmentTitle = null;

        [Space]
        [SerializeField] private ItemInfoPanel itemInfoPanel = null;
        [SerializeField] private PlayerStatusPanel playerStatusPanel = null;
        [SerializeField] private AutoScroll autoScroll = null;

        [Space]
        [SerializeField] private ListEquipmentItem noneEquipment = null;
        /// <summary>
        /// Entries spawned by SubmitSlot; DisplayEquipmentSlots returns each one to the pool and
        /// empties this list.
        /// </summary>
        private readonly List<ListEquipmentItem> list = new List<ListEquipmentItem>();

        [Header("Build")]
        [SerializeField] private GameObject primaryBuildSelection = null;
        [SerializeField] private GameObject secondaryBuildSelection = null;

        [Header("Sounds")]
        [SerializeField] private SoundReference switchBuildSound = null;

        [Header("Prefabs")]
        [SerializeField] private ListEquipmentItem listEquipmentItem = null;

        [Header("Events")]
        [SerializeField] private UnityEvent onCloseScreen = null;

        private UIInputs inputs = null;
        /// <summary>
        /// Reset to Weapon each time the screen opens out of combat; afterwards it follows
        /// SelectSlot.
        /// </summary>
        private SlotType currentSlot;
        

        #region Unity Callbacks
        private void Awake()
        {
            // Subscribed once; OnEnable and OnDisable only toggle the inputs.
            inputs = new UIInputs(false);
            inputs.OnMove += OnMove;
            inputs.OnSubmitPressed += OnSubmit;
            inputs.OnCancel += OnCancel;
            inputs.OnSwitchWeapon += OnSwitchWeapon;

            // The permanent "none" entry; SubmitSlot selects it when no spawned entry matches the
            // item in the slot.
            noneEquipment.SetupNoneItem(this, autoScroll);

            foreach ((SlotType type, EquipmentSlot slot) in slots)
            {
                slot.Init(this, type);
            }
        }

        private void OnEnable()
        {
            inputs.SetActive(true);
            combatScreen.SetActive(PlayerInCombat);

            if (!PlayerInCombat)
            {
                currentSlot = SlotType.Weapon;
                UpdateBuild();
            }
            else
            {
                // With nothing selected, menu navigation has no target; in combat only submit and
                // cancel act.
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        private void OnDisable()
        {
            inputs.SetActive(false);
        }
        #endregion

        #region Input Callbacks
        private void OnSubmit()
        {
            // Out of combat, submit is handled by the selected UI element rather than by this
            // handler.
            if (!PlayerInCombat) return;

            uiSounds.OnSubmit(null);
            // Closing is deferred to the end of the current frame instead of happening inside the
            // input callback.
            StartCoroutine(InputDelay());
        }

        private void OnCancel()
        {
            if (!PlayerInCombat) return;

            uiSounds.OnCancel(null);
            StartCoroutine(InputDelay());
        }

        private IEnumerator InputDelay()
        {
            yield return new WaitForEndOfFrame();
            OnCloseScreen();
        }

        private void OnSwitchWeapon()
        {
            if (CantSwitchWeapon) return;

            switchBuildSound.PlaySound();
            Inventory.SwitchBuild();
            UpdateBuild();
        }

        private void OnMove(Vector2 direction)
        {
            if (CantSwitchWeapon) return;

            // Right moves from primary to secondary and left back; pressing the same way again, or
            // input with no horizontal part, changes nothing.
            if ((ShowingPrimaryBuild && direction.x > 0) || (!ShowingPrimaryBuild && direction.x < 0))
            {
                switchBuildSound.PlaySound();
                Inventory.SwitchBuild();
                UpdateBuild();
            }
        }
        #endregion

        #region Methods
        private void UpdateBuild()
        {
            primaryBuildSelection.SetActive(ShowingPrimaryBuild);
            secondaryBuildSelection.SetActive(!ShowingPrimaryBuild);
            UpdateEquipmentSlots();

            // Select also calls OnSelect, so the item info panel is refreshed for the reselected
            // slot.
            slots[currentSlot].Select();
        }

        private void UpdateEquipmentSlots()
        {
            // The shield slot is made non-interactable when the weapon disallows a shield, but the
            // loop below still updates its display.
            bool weaponWithShield = Inventory.WeaponWithShield();
            slots[SlotType.Shield].SetInteractable(weaponWithShield);

            foreach ((SlotType type, EquipmentSlot slot) in slots)
            {
                // A null item leaves the slot showing a blank entry.
                EquipmentItemData equipmentItem = Inventory.GetEquippedItem(type);
                slot.UpdateDisplay(equipmentItem);
            }
        }

        public void SelectSlot(EquipmentItemData equipmentItem, SlotType slotType)
        {
            currentSlot = slotType;
            itemInfoPanel.ShowItemDetails(equipmentItem);
        }

        public void SubmitSlot(SlotType slotType, LocalizedString slotTypeName)
        {
            EquipmentType type = slotType.ConvertSlotToEquipment();
            List<EquipmentItemData> items = Inventory.GetEquipmentItems(type);
            List<EquipmentItemData> equippedItems = Inventory.GetAllEquippedItems();
            EquipmentItemData equippedItem = Inventory.GetEquippedItem(slotType);

            // Used as the selection when no spawned entry is the item equipped in this slot.
            ListEquipmentItem itemToSelect = noneEquipment;

            //create all items
            List<EquipmentItemData> orderedItems = items.ToList();
            // ToList copies the inventory's list, so reversing the copy leaves the inventory order
            // untouched while entries spawn last-first.
            orderedItems.Reverse();
            foreach (EquipmentItemData equipment in orderedItems)
            {
                var equipmentList = ObjectPool.SpawnPooledObject<ListEquipmentItem>(listEquipmentItem, autoScroll.Content);

                // Marks items equipped in any slot; only the one in this slot becomes the
                // selection.
                bool containsEquipment = equippedItems.ContainsItem(equipment);

                //select the item currently equipped in this slot
                if (containsEquipment && equipment == equippedItem)
                    itemToSelect = equipmentList; //select it

                equipmentList.Setup(this, equipment, autoScroll);
                equipmentList.SetEquipped(containsEquipment);

                list.Add(equipmentList);
            }

            equipmentTitle.SetTerm(slotTypeName.mTerm);
            // Hiding the slots also makes CantSwitchWeapon true while the list is open.
            equipmentSlots.SetActive(false);
            equipmentSelector.SetActive(true);

            EventSystem.current.SetSelectedGameObject(itemToSelect.gameObject);
        }

        public void SelectListItem(ListEquipmentItem itemList)
        {
            EquipmentItemData equipment = itemList.Item;
            itemInfoPanel.ShowItemDetails(equipment);

            //when this is equipped
            if (equipment != null && Inventory.GetAllEquippedItems().ContainsItem(equipment))
            {
                // An item already equipped has nothing to compare against.
                playerStatusPanel.ClearComparison();
            }
            else
            {
                // Also reached with a null item, which is compared against currentSlot.
                playerStatusPanel.CompareItem(equipment, currentSlot);
            }
        }

        public void SubmitListItem(ListEquipmentItem itemList)
        {
            // Equips into the slot whose list was opened, because currentSlot is unchanged while
            // the list is shown.
            Inventory.SetEquippedItem(itemList.Item, currentSlot);
            // Refreshed before the slots panel reappears, so the reselected slot shows the new
            // item.
            UpdateEquipmentSlots();
            DisplayEquipmentSlots();
        }

        public void CancelListItem()
        {
            DisplayEquipmentSlots();
        }

        private void DisplayEquipmentSlots()
        {
            playerStatusPanel.ClearComparison();

            foreach (ListEquipmentItem equipmentList in list)
            {
                // Only spawned entries are pooled; noneEquipment is not in the list and stays.
                equipmentList.ReturnToPool();
            }
            list.Clear();

            equipmentSlots.SetActive(true);
            equipmentSelector.SetActive(false);

            // Returns focus to the slot that opened the list.
            slots[currentSlot].Select();
        }

        public void OnCloseScreen()
        {
            onCloseScreen.Invoke();
        }
        #endregion
    }
}
