/*
 * Lets the player raise the rank of refinable equipment by spending ingredients. On enable it
 * lists each refinable item not yet at max rank. Selecting a row shows the stat gains of the next
 * rank and the ingredients it needs, with the quantities the player holds. Submitting checks the
 * ingredients and asks for confirmation through a popup; on yes it removes them, raises the rank
 * and shows a success panel. Closing that panel returns to the list and reselects the row at
 * lastIndex. Equipment and ingredient rows come from the object pool and are returned on disable,
 * or on reselection for ingredients.
 */
using System;
using System.Collections.Generic;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;
using Eltato.ObjectPooling;
using I2.Loc;
using TMPro;
using Eltato.Achievements;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Eltato.UI.Gameplay
{
    public class BlacksmithScreen : MonoBehaviour, IListController<ListEquipmentItem>
    {
        [SerializeField] private GameObject upgradePanel;
        [SerializeField] private GameObject equipmentSelection;
        [SerializeField] private RectTransform ingredientsContainer;
        [SerializeField] private AutoScroll equipmentAutoScroll;
        [SerializeField] private ItemInfoPanel itemInfoPanel;
        [SerializeField] private VerticalLayoutGroup upgradeModifierPanel;
        [SerializeField] private TextMeshProUGUI physicalDamageUpgrade;
        [SerializeField] private TextMeshProUGUI magicDamageUpgrade;
        [SerializeField] private TextMeshProUGUI specialDamageUpgrade;
        [SerializeField] private TextMeshProUGUI armorUpgrade;
        [SerializeField] private GameObject successPanel;
        [SerializeField] private RectTransform itemArea;
        [SerializeField] private TextMeshProUGUI refinedItemName;
        [SerializeField] private Image refinedItemIcon;
        [SerializeField] private GameObject[] rankPoints;
        [SerializeField] private GameObject[] hiddenButtonsOnSuccess;
        [SerializeField] private LocalizedString upgradeQuestion;
        [SerializeField] private UISounds uiSounds;
        [SerializeField] private SoundReference confirmedUpgrade;
        [SerializeField] private SoundReference upgradeNotAllowed;
        [SerializeField] private AchievementData maxUpgradeRankAchievement;
        [SerializeField] private AchievementData firstUpgradeRankAchievement;
        [SerializeField] private ListEquipmentItem listEquipmentItem;
        [SerializeField] private ListIngredientItem listIngredientItem;

        private InventoryController Inventory => PlayerReference.Inventory;

        private readonly List<ListIngredientItem> currentIngredients = new List<ListIngredientItem>();
        private readonly List<ListEquipmentItem> allEquipments = new List<ListEquipmentItem>();

        private UIInputs uiInputs;
        /// <summary>
        /// Index of the row being upgraded. It is kept here because the popup callback and
        /// SubmitDelay run later and must act on the same row.
        /// </summary>
        private int lastIndex = 0;

        private void Awake()
        {
            uiInputs = new UIInputs(false);
            uiInputs.OnSubmitPressed += OnSubmit;
            uiInputs.OnCancel += OnCancel;
        }

        private void OnDestroy() => uiInputs.Dispose();

        private void OnEnable()
        {
            CreateEquipmentList();
            equipmentSelection.SetActive(true);

            // With nothing to upgrade, the input handler is turned on so that OnCancel can close
            // the screen. Otherwise the first row is selected and its details are shown.
            if (allEquipments.Count == 0)
            {
                uiInputs.SetActive(true);
                return;
            }
            
            EventSystem.current.SetSelectedGameObject(allEquipments[0].gameObject);
            SelectListItem(allEquipments[0]);
        }

        private void OnDisable()
        {
            foreach (var ingredient in currentIngredients)
                ingredient.ReturnToPool();
            
            foreach (var equipment in allEquipments)
                equipment.ReturnToPool();

            currentIngredients.Clear();
            allEquipments.Clear();
            uiInputs.SetActive(false);
        }

        private void CreateEquipmentList()
        {
            List<CombatItemData> refinableItems = Inventory.GetRefinableItems();
            List<EquipmentItemData> allEquippedItems = Inventory.GetAllEquippedItems();
            
            foreach (EquipmentItemData item in refinableItems)
            {
                // Items already at max rank get no row, so each row created here can still be
                // upgraded.
                if (Inventory.IsAtMaxRank(item))
                    continue;
                
                var summonItem = ObjectPool.SpawnPooledObject(listEquipmentItem, equipmentAutoScroll.Content);
                bool isEquipped = allEquippedItems.ContainsItem(item);
                summonItem.Setup(this, item, equipmentAutoScroll);
                summonItem.SetEquipped(isEquipped);
                allEquipments.Add(summonItem);
            }
        }

        /// <summary>
        /// Submit from the input handler does something only while the success panel is up, and
        /// then it closes that panel.
        /// </summary>
        private void OnSubmit()
        {
            if (successPanel.activeSelf)
            {
                uiSounds.OnSubmit();
                OnCloseSuccessPanel();
            }
        }

        private void OnCancel()
        {
            // Cancel from the input handler closes the screen only when the selection view is
            // shown and holds no rows; otherwise it does nothing here.
            if (equipmentSelection.activeSelf && allEquipments.Count == 0)
            {
                uiSounds.OnCancel();
                CancelListItem();
            }
        }

        public void SelectListItem(ListEquipmentItem listEquipmentItem)
        {
            //Clear Ingredients
            foreach (var ingredient in currentIngredients)
                ingredient.ReturnToPool();
            currentIngredients.Clear();

            //Item not at max rank
            if (!Inventory.IsAtMaxRank(listEquipmentItem.Item))
            {
                UpdateModifierPanel(listEquipmentItem.Item);

                // The ingredients depend on the current rank. An item at rank 2 lists what
                // GetRefineIngredients(2) returns, each ingredient paired with how many the player
                // owns.
                int rank = Inventory.GetEquipmentRank(listEquipmentItem.Item);
                var ingridients = listEquipmentItem.Item.GetRefineIngredients(rank);
                foreach (var ingredient in ingridients)
                {
                    var summonItem = ObjectPool.SpawnPooledObject(listIngredientItem, ingredientsContainer);
                    int quantity = Inventory.GetQuantityOfItem(ingredient.craftItem);
                    summonItem.Setup(ingredient, quantity);
                    currentIngredients.Add(summonItem);
                }
            }
            //Item at max rank
            else
            {
                // At max rank there is no next upgrade, so the gains panel is hidden and no
                // ingredient rows are spawned.
                upgradeModifierPanel.gameObject.SetActive(false);
            }

            itemInfoPanel.ShowItemDetails(listEquipmentItem.Item);
        }

        private void UpdateModifierPanel(EquipmentItemData item)
        {
            var modifier = Inventory.GetModifierOfNextUpgrade(item);
            UpdataUpgradeText(physicalDamageUpgrade, modifier.PhysicalDamageUpgrade);
            UpdataUpgradeText(magicDamageUpgrade, modifier.MagicDamageUpgrade);
            UpdataUpgradeText(specialDamageUpgrade, modifier.SpecialDamageUpgrade);
            UpdataUpgradeText(armorUpgrade, modifier.ArmorUpgrade);
            upgradeModifierPanel.gameObject.SetActive(true);
            upgradeModifierPanel.RebuildLayout();
        }

        private void UpdataUpgradeText(TMP_Text tmpText, int value)
        {
            // A stat line with a gain of zero or less is hidden. A gain of 5 shows "+5" in the
            // positive attribute color.
            tmpText.gameObject.SetActive(value > 0);
            tmpText.text = $"+{value}".AddRichTextColor(GameSettings.UI.PositiveAttributeColor);
        }

        public void SubmitListItem(ListEquipmentItem listEquipmentItem)
        {
            // Max-rank items cannot be upgraded, so reaching this line with one throws.
            // CreateEquipmentList and UpgradeCurrentItem keep such items out of the list.
            if (Inventory.IsAtMaxRank(listEquipmentItem.Item)) throw new InvalidOperationException();
            
            lastIndex = allEquipments.IndexOf(listEquipmentItem);
            var item = allEquipments[lastIndex].Item;
            int rank = Inventory.GetEquipmentRank(item);
            var ingredients = listEquipmentItem.Item.GetRefineIngredients(rank);
            
            // Ingredients are only checked here. They are removed later, inside
            // UpgradeCurrentItem, once the popup answer is yes.
            if (Inventory.HasIngredients(ingredients))
            {
                uiSounds.OnSubmit();
                // The list is hidden while the question is open. A no answer shows the list again
                // and reselects the same row.
                equipmentSelection.SetActive(false);
                UIManager.BigPopup.RequestQuestion(upgradeQuestion, result =>
                {
                    if (result)
                        UpgradeCurrentItem(allEquipments[lastIndex], ingredients, rank);
                    else
                    {
                        equipmentSelection.SetActive(true);
                        EventSystem.current.SetSelectedGameObject(allEquipments[lastIndex].gameObject);
                    }
                });
            }
            else
            {
                upgradeNotAllowed.PlaySound();
            }
        }

        public void CancelListItem() => gameObject.SetActive(false);

        public void UpgradeCurrentItem(ListEquipmentItem listItem, List<CraftIngredient> ingredients, int rank)
        {
            var item = listItem.Item;
            foreach (var ingredient in ingredients)
                Inventory.RemoveItem(ingredient.craftItem, ingredient.quantity);
            Inventory.UpgradeRank(item);
            // The first-upgrade achievement is completed on every upgrade. When this upgrade
            // reaches max rank, the max-rank achievement is also completed, and the row is removed
            // because the item can go no higher.
            firstUpgradeRankAchievement.Complete();
            
            if (Inventory.IsAtMaxRank(item))
            {
                maxUpgradeRankAchievement.Complete();
                listItem.ReturnToPool();
                allEquipments.Remove(listItem);
            }

            refinedItemName.text = item.ItemName;
            refinedItemIcon.sprite = item.MenuSprite;

            // rank still holds the rank from before the upgrade, so it is raised by one for the
            // pips. Starting from rank 1, the new rank is 2, so pips 0 and 1 are shown and the
            // rest are hidden.
            rank++;
            for (int i = 0; i < rankPoints.Length; i++)
            {
                bool active = rank > i;
                rankPoints[i].SetActive(active);
            }
            
            foreach (var obj in hiddenButtonsOnSuccess)
                obj.SetActive(false);
            
            upgradePanel.SetActive(false);
            successPanel.SetActive(true);
            confirmedUpgrade.PlaySound();
            // Turns on the input handler so that submit can close the success panel. Clearing the
            // selection leaves no list row selected behind the panel.
            uiInputs.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
        }

        public void OnCloseSuccessPanel()
        {
            equipmentSelection.SetActive(true);
            successPanel.SetActive(false);
            upgradePanel.SetActive(true);
            foreach (var obj in hiddenButtonsOnSuccess)
                obj.SetActive(true);

            itemArea.localScale = Vector3.zero;
            // With rows left, the input handler is turned off and a row is reselected at the end
            // of the frame. With no rows left, the handler stays on so that cancel can close the
            // screen.
            if (allEquipments.Count > 0)
            {
                uiInputs.SetActive(false);
                StartCoroutine(SubmitDelay());
            }
        }

        private System.Collections.IEnumerator SubmitDelay()
        {
            yield return new WaitForEndOfFrame();
            // Clamps lastIndex when the upgraded row was the last one and was removed. With 3 rows
            // and lastIndex 2, the removal leaves 2 rows and lastIndex becomes 1.
            if (lastIndex >= allEquipments.Count)
                lastIndex = allEquipments.Count - 1;
            
            EventSystem.current.SetSelectedGameObject(allEquipments[lastIndex].gameObject);
        }
    }
}
