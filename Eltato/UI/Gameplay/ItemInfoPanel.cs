/*
 * Shows the details of one selected item in a tabbed panel: name, icon, stat modifiers, weapon
 * damage, special power text with a row of direction icons, refine ingredients, rank points and
 * stock count. ShowItemDetails is the entry point: it hides every attribute row, fills only the
 * sections that the item's type and interfaces call for, then SetTabs enables the matching tabs
 * and opens the first visible one. While the panel is enabled, the extra UI input cycles through
 * the visible tabs. Pooled ingredient rows and combo icons are kept in lists so that later calls
 * can return them to the pool. PulseStock and PulseRank play an animation for outside callers.
 */
using System.Collections.Generic;
using Eltato.Audio;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.Player.References;
using Eltato.Inputs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI.Gameplay
{
    public class ItemInfoPanel : MonoBehaviour
    {
        [SerializeField]
        TextMeshProUGUI itemName;
        [SerializeField]
        Image itemIcon;
        [SerializeField]
        SoundReference switchTabSound;
        [CustomBoxAttribute(false)]
        [SerializeField]
        TabGroup statusTab;
        [CustomBoxAttribute(false)]
        [SerializeField]
        TabGroup specialPowerTab;
        [CustomBoxAttribute(false)]
        [SerializeField]
        TabGroup craftTab;
        [CustomBoxAttribute(false)]
        [SerializeField]
        TabGroup descriptionTab;

        [Header("Status Tab")]
        [SerializeField]
        DamageAttributeInfo physicalAttack;
        [SerializeField]
        DamageAttributeInfo magicAttack;
        [SerializeField]
        DamageAttributeInfo specialAttack;
        [SerializeField]
        GameObject combatAttributes;
        [SerializeField]
        [Space]
        GameObject defense;
        [SerializeField]
        GameObject criticalChance;
        [SerializeField]
        [Space]
        GameObject vitality;
        [SerializeField]
        GameObject strength;
        [SerializeField]
        GameObject dexterity;
        [SerializeField]
        GameObject wisdom;
        [SerializeField]
        [Space]
        TextMeshProUGUI defenseValue;
        [SerializeField]
        TextMeshProUGUI criticalChanceValue;
        [SerializeField]
        [Space]
        TextMeshProUGUI vitalityValue;
        [SerializeField]
        TextMeshProUGUI strengthValue;
        [SerializeField]
        TextMeshProUGUI dexterityValue;
        [SerializeField]
        TextMeshProUGUI wisdomValue;

        [Header("Special Power Tab")]
        [SerializeField]
        TextMeshProUGUI specialPowersInfo;
        [SerializeField]
        Scrollbar specialPowersScrollbar;
        [SerializeField]
        GameObject specialMove;
        [SerializeField]
        Transform comboContainer;
        /// <summary>
        /// Icons spawned from commandPrefab for the current special move; only SpecialPower's
        /// weapon branch returns them to the pool and clears the list.
        /// </summary>
        readonly List<Transform> comboList = new List<Transform> ();

        [Header("Craft Tab")]
        [SerializeField]
        RectTransform craftContainer;
        /// <summary>
        /// Rows spawned by DisplayRefinable; ShowItemDetails returns them to the pool and clears
        /// the list each time it is given a non-null item.
        /// </summary>
        readonly List<ListIngredientItem> currentIngredients = new List<ListIngredientItem>();

        [Header("Description Tab")]
        [SerializeField]
        TextMeshProUGUI itemDescription;
        [SerializeField]
        Scrollbar descriptionScrollbar;
        [SerializeField]
        GameObject rank;
        [SerializeField]
        Animator rankAnimator;
        /// <summary>
        /// One object per rank step; DisplayRefinable activates point i only when the item's rank
        /// is greater than i.
        /// </summary>
        [SerializeField]
        GameObject[] rankPoints;
        [SerializeField]
        GameObject stock;
        [SerializeField]
        Animator stockAnimator;
        [SerializeField]
        TextMeshProUGUI stockValue;
        [SerializeField]
        ListIngredientItem upgradeIngredient;

        [SerializeField]
        Transform commandPrefab;

        /// <summary>
        /// Built in Awake in the order status, special power, craft, description; currentTab
        /// indexes this list, and tab cycling wraps around in this order.
        /// </summary>
        List<TabGroup> tabs;
        UIInputs uiInputs;
        int currentTab;
        /// <summary>
        /// Animator state name played by both PulseStock and PulseRank.
        /// </summary>
        const string Pulse = "Pulse";

        UISettings Settings
        {
            get
            {
                return GameSettings.UI;
            }
        }

        InventoryController Inventory
        {
            get
            {
                return PlayerReference.Inventory;
            }
        }

        void Awake()
        {
            // SetTabs and ChangeNextTab index this list, so it must exist before the first
            // ShowItemDetails call.
            tabs = new List<TabGroup> { statusTab, specialPowerTab, craftTab, descriptionTab };
            uiInputs = new UIInputs(false);
            // The input wrapper is switched on and off with the panel in OnEnable and OnDisable,
            // and disposed in OnDestroy, so tab cycling only responds while the panel is enabled.
            uiInputs.OnExtra += ChangeTabButtonPressed;
        }

        void OnDestroy()
        {
            uiInputs.Dispose();
        }

        void OnEnable()
        {
            uiInputs.SetActive(true);
        }

        void OnDisable()
        {
            uiInputs.SetActive(false);
        }

        public void ShowItemDetails(ItemData item)
        {
            // ResetPanel runs on both paths, so a null item also leaves every attribute row, stock
            // and rank hidden.
            ResetPanel();
            bool show = item != null;
            gameObject.SetActive(show);
            if (!show)
            {
                itemName.text = string.Empty;
                itemDescription.text = string.Empty;
                itemIcon.sprite = null;
                itemIcon.color = Color.clear;
                // Only the status, special power and craft tabs are switched off; SetTabs never
                // changes the description tab.
                SetTabs(false, false, false);
                return;
            }
            itemName.text = item.ItemName;
            itemDescription.text = item.Description;
            itemIcon.sprite = item.MenuSprite;
            itemIcon.color = Color.white;

            foreach (ListIngredientItem listItem in currentIngredients)
            {
                listItem.ReturnToPool();
            }
            currentIngredients.Clear();

            // showCritical decides whether the combatAttributes group appears. For example, a
            // combat item with CriticalChance 0 keeps it hidden unless a weapon, sub-weapon or
            // arrow branch sets it, or a defense item has a non-zero Armor.
            bool showStatus = false;
            bool showCritical = false;
            if (item is CombatItemData combatItem)
            {
                DisplayCombatAttributes(combatItem);
                showStatus = true;
                showCritical = combatItem.CriticalChance != 0;
            }
            // At most one of these four branches runs, tested in the order weapon, sub-weapon,
            // arrow, defense. Only the combat, sub-weapon and arrow branches turn the status tab
            // on.
            if (item is WeaponItemData weaponItem)
            {
                DisplayWeaponAttributes(weaponItem);
                showCritical = true;
            }
            else if (item is SubWeaponItemData subWeaponItem)
            {
                DisplaySubWeapon(subWeaponItem);
                showStatus = true;
                showCritical = true;
            }
            else if (item is ArrowItemData arrowItem)
            {
                DisplayArrow(arrowItem);
                showStatus = true;
                showCritical = true;
            }
            else if (item is DefenseItemData defenseItem)
            {
                DisplayDefenseAttributes(defenseItem);
                showCritical = defenseItem.Armor != 0;
            }

            bool showSpecialPower = false;
            // The special power tab appears only for equipment whose HasSpecialEffect is true.
            if (item is EquipmentItemData armor && armor.HasSpecialEffect)
            {
                showSpecialPower = true;
                SpecialPower(armor);
            }

            bool showRefinable = false;
            // The craft tab appears for every IRefinable item, even at max rank, when no
            // ingredient rows are spawned and only the rank points are filled.
            if (item is IRefinable)
            {
                showRefinable = true;
                DisplayRefinable(item);
            }
            if (item is IQuantifiable)
            {
                DisplayQuantifiable(item);
            }

            // This runs after all branches so that it overrides ResetPanel's hidden state only
            // when some branch asked for the group.
            combatAttributes.SetActive(showCritical);
            SetTabs(showStatus, showSpecialPower, showRefinable);
        }

        void ChangeTabButtonPressed()
        {
            switchTabSound.PlaySound();
            ChangeNextTab();
        }

        void ChangeNextTab()
        {
            // Steps forward with wrap-around and skips hidden tabs. For example, from status (0)
            // with special power and craft hidden, indexes 1 and 2 are skipped and the loop stops
            // at 3, description. The loop only ends if some tab is not Hidden.
            tabs[currentTab].CloseTab();
            do
            {
                currentTab++;
                if (currentTab > tabs.Count - 1)
                {
                    currentTab = 0;
                }
            } while (tabs[currentTab].Hidden);
            tabs[currentTab].OpenTab();
        }

        void SetTabs(bool showStatus, bool showSpecialEffects, bool showCraft)
        {
            statusTab.SetActive(showStatus);
            specialPowerTab.SetActive(showSpecialEffects);
            craftTab.SetActive(showCraft);

            // The open tab is closed before the index resets, so only one tab is open afterwards.
            tabs[currentTab].CloseTab();
            currentTab = 0;
            // The panel always restarts on the status tab; if that tab is hidden, ChangeNextTab
            // moves on to the next visible one.
            tabs[currentTab].OpenTab();
            if (tabs[currentTab].Hidden)
            {
                ChangeNextTab();
            }
        }

        void ResetPanel()
        {
            // Hides every optional row so that each display method only turns on what applies.
            // rankPoints and specialMove are left as they are, because DisplayRefinable and
            // SpecialPower set them directly.
            physicalAttack.gameObject.SetActive(false);
            magicAttack.gameObject.SetActive(false);
            specialAttack.gameObject.SetActive(false);
            combatAttributes.SetActive(false);
            defense.SetActive(false);
            criticalChance.SetActive(false);
            vitality.SetActive(false);
            strength.SetActive(false);
            dexterity.SetActive(false);
            wisdom.SetActive(false);
            stock.SetActive(false);
            rank.SetActive(false);
        }

        void DisplayCombatAttributes(CombatItemData combatItem)
        {
            SetEquipmentAttributeText(vitality, vitalityValue, combatItem.Vitality);
            SetEquipmentAttributeText(strength, strengthValue, combatItem.Strength);
            SetEquipmentAttributeText(dexterity, dexterityValue, combatItem.Dexterity);
            SetEquipmentAttributeText(wisdom, wisdomValue, combatItem.Wisdom);
            SetEquipmentAttributeText(criticalChance, criticalChanceValue, combatItem.CriticalChance, "%");
        }

        void SetEquipmentAttributeText(GameObject container, TextMeshProUGUI tmp, float attribute, string suffix = "")
        {
            // A zero attribute hides its row. A positive value gets a "+" and the positive colour;
            // a negative value prints its own minus sign in the negative colour. For example, 5
            // with "%" gives "+5%", and -3 gives "-3".
            bool containerActive = attribute != 0;
            container.SetActive(containerActive);
            if (!containerActive)
            {
                return;
            }

            bool positive = attribute > 0;
            string prefix = positive ? "+" : string.Empty;
            tmp.text = $"{prefix}{attribute}{suffix}";
            tmp.color = positive ? Settings.PositiveAttributeColor : Settings.NegativeAttributeColor;
        }

        void DisplayWeaponAttributes(WeaponItemData weaponItem)
        {
            // The physical row is always filled for a weapon. Damage ranges come from the
            // inventory as Vector2Int and are passed with the scaling attribute and a mana cost,
            // which is 0 for the physical row.
            Vector2Int physicalPower = Inventory.GetBasicWeaponDamage(weaponItem, weaponItem.PlayerPhysicalDamage);
            physicalAttack.DisplayDamageInfo(physicalPower, weaponItem.PlayerPhysicalDamage.ScaleAttribute, 0);

            if (weaponItem.MagicAvailable)
            {
                Magic magicInfo = weaponItem.Magic;
                Vector2Int magicPower = Inventory.GetBasicWeaponDamage(weaponItem, magicInfo.PlayerMagicDamage);
                magicAttack.DisplayDamageInfo(magicPower, magicInfo.PlayerMagicDamage.ScaleAttribute, magicInfo.ManaCost);
            }
            // The special attack row needs both a special move and non-null PlayerDamage;
            // otherwise it stays hidden from ResetPanel.
            if (weaponItem.HasSpecialMove && weaponItem.SpecialMove.PlayerDamage != null)
            {
                SpecialMove specialMoveInfo = weaponItem.SpecialMove;
                Vector2Int specialPower = Inventory.GetBasicWeaponDamage(weaponItem, specialMoveInfo.PlayerDamage);
                specialAttack.DisplayDamageInfo(specialPower, specialMoveInfo.PlayerDamage.ScaleAttribute, specialMoveInfo.ManaCost);
            }
        }

        void DisplayDefenseAttributes(DefenseItemData defensetItem)
        {
            defense.SetActive(true);
            // The displayed number comes from the inventory's GetItemArmor, while the item's own
            // Armor field only decides whether the critical group shows.
            defenseValue.text = Inventory.GetItemArmor(defensetItem).ToString();
        }

        void DisplaySubWeapon(SubWeaponItemData subWeaponItem)
        {
            // Sub-weapons and arrows use the single-argument overload with their own damage data
            // and make no inventory lookup.
            physicalAttack.DisplayDamageInfo(subWeaponItem.PlayerDamage);
        }

        void DisplayArrow(ArrowItemData arrowItem)
        {
            physicalAttack.DisplayDamageInfo(arrowItem.Damage);
        }

        void SpecialPower(EquipmentItemData equipmentItem)
        {
            // The description text is written for any equipment with a special effect; the combo
            // row below is only for weapons with a special move.
            specialPowersInfo.text = equipmentItem.SpecialEffectDescription;

            if (equipmentItem is WeaponItemData weaponItem && weaponItem.HasSpecialMove)
            {
                specialMove.SetActive(true);
                comboList.ForEach(i => i.ReturnToPool());
                comboList.Clear();
                foreach (SpecialCommand command in weaponItem.SpecialMove.Commands)
                {
                    Transform t = commandPrefab.SpawnPooledObject<Transform>(comboContainer);
                    // Each command becomes an arrow icon rotated about the z axis: Right 0, Up 90,
                    // Left 180, Down 270 degrees. An undefined command value throws, and the
                    // commands after it are not spawned.
                    float angle = command switch
                    {
                        SpecialCommand.Up => 90,
                        SpecialCommand.Down => 270,
                        SpecialCommand.Left => 180,
                        SpecialCommand.Right => 0,
                        _ => throw new System.ArgumentOutOfRangeException(nameof(command)),
                    };
                    t.rotation = Quaternion.Euler(0, 0, angle);
                    comboList.Add(t);
                }
            }
            else
            {
                specialMove.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the item has refinable
        /// </summary>
        bool DisplayRefinable(ItemData item)
        {
            // Repeats the caller's IRefinable check, so a non-refinable item changes nothing and
            // returns false.
            if (!(item is IRefinable))
            {
                return false;
            }

            // Ingredient rows are built only below max rank. The current rank selects which refine
            // ingredients are listed, and each row shows how many of that ingredient the player
            // holds.
            if (!Inventory.IsAtMaxRank(item))
            {
                int equipmentRank = Inventory.GetEquipmentRank(item);
                foreach (CraftIngredient ingredient in item.GetRefineIngredients(equipmentRank))
                {
                    ListIngredientItem cii = ObjectPool.SpawnPooledObject<ListIngredientItem>(upgradeIngredient, craftContainer);
                    int playerQuantity = Inventory.GetQuantityOfItem(ingredient.craftItem);
                    cii.Setup(ingredient, playerQuantity, true);
                    currentIngredients.Add(cii);
                }
            }
            // Worked example: rank 2 with five points activates points 0 and 1; a rank at or above
            // the array length activates them all.
            int rankValue = Inventory.GetEquipmentRank(item);
            for (int i = 0; i < rankPoints.Length; i++)
            {
                bool rankObtained = rankValue > i;
                rankPoints[i].SetActive(rankObtained);
            }
            rank.SetActive(true);
            return true;
        }

        void DisplayQuantifiable(ItemData item)
        {
            IQuantifiable quantifiable = item as IQuantifiable;
            // The caller has already tested IQuantifiable. The text reads held/limit, for example
            // "3/10".
            int quantity = Inventory.GetQuantityOfItem(item);
            int limit = Inventory.GetItemLimit(quantifiable);
            stock.SetActive(true);
            stockValue.text = $"{quantity}/{limit}";
        }

        /// <summary>
        /// Plays the pulse state on the stock or rank animator without checking whether that
        /// section is visible.
        /// </summary>
        public void PulseStock()
        {
            stockAnimator.Play(Pulse);
        }

        public void PulseRank()
        {
            rankAnimator.Play(Pulse);
        }
    }
}
