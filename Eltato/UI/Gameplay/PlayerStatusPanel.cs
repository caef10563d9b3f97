/*
 * Shows the player's level, experience, HP, MP, SP, base attributes, damage ranges, defense and
 * critical chance. The panel fills on enable and again on each base-attribute update while it is
 * enabled. The comparison methods preview a change, either one more point in an attribute or
 * equipping an item. They build current and new BaseAttributes, write the new values into the same
 * texts and color each one by whether it rises or falls, using the UI settings colors. Damage
 * previews are rebuilt from the Inventory and attribute scaling and compared with the Inventory's
 * current ranges. ClearComparison restores white text and the real values.
 */
using Eltato.Data;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI.Gameplay
{
    public class PlayerStatusPanel : MonoBehaviour
    {
        #region VARIABLES

        [Header("Attributes")]
        [SerializeField] private TextMeshProUGUI level;
        [SerializeField] private Slider experiencePoints;
        [SerializeField] private TextMeshProUGUI experienceValue;

        [Space, SerializeField] private Slider heathPoints;
        [SerializeField] private TextMeshProUGUI heathValue;
        [Space, SerializeField] private Slider manaPoints;
        [SerializeField] private TextMeshProUGUI manaValue;
        [Space, SerializeField] private Slider staminaPoints;
        [SerializeField] private TextMeshProUGUI staminaValue;

        [Space, SerializeField] private TextMeshProUGUI vitality;
        [SerializeField] private TextMeshProUGUI strength;
        [SerializeField] private TextMeshProUGUI dexterity;
        [SerializeField] private TextMeshProUGUI wisdom;

        [Space, SerializeField] private TextMeshProUGUI physicalAttack;
        [SerializeField] private TextMeshProUGUI magicAttack;
        [SerializeField] private TextMeshProUGUI defense;
        [SerializeField] private TextMeshProUGUI criticalChance;

        /// <summary>
        /// These are read on every access, so each refresh uses the player's current attributes and
        /// inventory.
        /// </summary>
        private UISettings Settings => GameSettings.UI;
        private PlayerAttributes Attributes => PlayerReference.Attributes;
        private InventoryController Inventory => PlayerReference.Inventory;

        #endregion

        #region MONOBEHAVIOUR

        /// <summary>
        /// Refreshes once on enable so the panel is correct before any update event arrives.
        /// Subscribing here and unsubscribing in OnDisable limits refreshes to the time the panel
        /// is active.
        /// </summary>
        private void OnEnable()
        {
            UpdatePoints();
            PlayerReference.OnUpdateBaseAttributes += UpdatePoints;
        }
        private void OnDisable()
        {
            PlayerReference.OnUpdateBaseAttributes -= UpdatePoints;
        }

        #endregion

        #region BASE

        private void UpdatePoints()
        {
            level.text = $"Lv. {Attributes.Level}";

            // Below the max level the bar shows progress and the text shows current and next XP.
            // At or above the max level the bar is forced full and only current XP is shown.
            if (Attributes.Level < GameSettings.Player.Status.MaxLevel)
            {
                experiencePoints.value = Attributes.XPPercentage;
                experienceValue.text = $"{Attributes.CurrentXP}/{Attributes.NextLevelXP}";
            }
            else
            {
                experiencePoints.value = 1;
                experienceValue.text = $"{Attributes.CurrentXP}";
            }

            GetAttributes();
        }
        private void GetAttributes()
        {
            heathPoints.value = Attributes.HPPercentage;
            heathValue.text = $"{Attributes.CurrentHP}/{Attributes.MaxHP}";

            manaPoints.value = Attributes.MPPercentage;
            // MP and SP are rounded with Mathf.RoundToInt for display, while HP and the maxima are
            // printed as they are.
            manaValue.text = $"{Mathf.RoundToInt(Attributes.CurrentMP)}/{Attributes.MaxMP}";

            staminaPoints.value = Attributes.SPPercentage;
            staminaValue.text = $"{Mathf.RoundToInt(Attributes.CurrentSP)}/{Attributes.MaxSP}";

            vitality.text = Attributes.VitalityTotal.ToString();
            strength.text = Attributes.StrengthTotal.ToString();
            dexterity.text = Attributes.DexterityTotal.ToString();
            wisdom.text = Attributes.WisdomTotal.ToString();

            Vector2Int physicalDamage = Inventory.GetPhysicalDamage();
            Vector2Int magicDamage = Inventory.GetMagicDamage();

            physicalAttack.text = MinMaxString(physicalDamage);
            magicAttack.text = MinMaxString(magicDamage);
            defense.text = Attributes.Defense.ToString();
            // The 0.## format drops trailing zeros: 12.5 prints as 12.5% and 12 as 12%.
            criticalChance.text = $"{Attributes.TotalCriticalChance.ToString("0.##")}%";
        }

        #endregion

        #region COMPARISON

        /// <summary>
        /// Resets every text a comparison may have recolored and writes back the real values.
        /// GetAttributes also restores the HP, MP and SP texts changed by PointsComparison.
        /// Comparisons never touch the sliders or the level and XP texts.
        /// </summary>
        public void ClearComparison()
        {
            vitality.color = Color.white;
            strength.color = Color.white;
            dexterity.color = Color.white;
            wisdom.color = Color.white;

            physicalAttack.color = Color.white;
            magicAttack.color = Color.white;
            defense.color = Color.white;
            criticalChance.color = Color.white;

            vitality.text = Attributes.VitalityTotal.ToString();

            GetAttributes();
        }

        // COMPARE LEVEL UP
        public void CompareLevelUpAttribute(BaseAttribute attribute)
        {
            // Builds the current totals and a copy with only the chosen attribute raised by one,
            // so Strength 20 becomes 21 with everything else equal. Any other enum value throws
            // NotImplementedException.
            BaseAttributes currentAttributes = new BaseAttributes(Attributes.VitalityTotal, Attributes.StrengthTotal, Attributes.DexterityTotal, Attributes.WisdomTotal, Attributes.TotalCriticalChance);

            BaseAttributes newAttributes = attribute switch
            {
                BaseAttribute.Vitality => new BaseAttributes(Attributes.VitalityTotal + 1, Attributes.StrengthTotal, Attributes.DexterityTotal, Attributes.WisdomTotal, Attributes.TotalCriticalChance),
                BaseAttribute.Strength => new BaseAttributes(Attributes.VitalityTotal, Attributes.StrengthTotal + 1, Attributes.DexterityTotal, Attributes.WisdomTotal, Attributes.TotalCriticalChance),
                BaseAttribute.Dexterity => new BaseAttributes(Attributes.VitalityTotal, Attributes.StrengthTotal, Attributes.DexterityTotal + 1, Attributes.WisdomTotal, Attributes.TotalCriticalChance),
                BaseAttribute.Wisdom => new BaseAttributes(Attributes.VitalityTotal, Attributes.StrengthTotal, Attributes.DexterityTotal, Attributes.WisdomTotal + 1, Attributes.TotalCriticalChance),
                _ => throw new NotImplementedException(),
            };

            // Passing false keeps the current HP, MP and SP numbers as they are, so only the new
            // maxima are colored.
            CompareBaseAttributes(currentAttributes, newAttributes, false);

            // Damage is previewed with the equipped weapon. The cast yields null when no weapon is
            // equipped, and CompareDamage then shows 0 - 0.
            WeaponItemData weaponEquiped = Inventory.GetEquippedItem(SlotType.Weapon) as WeaponItemData;
            CompareDamage(weaponEquiped, newAttributes);
        }

        // COMPARE EQUIPMENT
        public void CompareItem(EquipmentItemData newEquipmentItem, SlotType slotType)
        {
            // Sub-weapon and accessory slots return at once and leave the panel unchanged.
            if (slotType == SlotType.SubWeapon || slotType == SlotType.PrimaryAcessory || slotType == SlotType.SecondaryAcessory)
            {
                return;
            }

            EquipmentItemData currentEquipmentItem = Inventory.GetEquippedItem(slotType);

            // Arrows affect only the physical attack preview, so they take their own path. The as
            // casts yield null on a type mismatch, and the called methods treat null like an empty
            // slot.
            if (slotType == SlotType.Arrow)
            {
                CompareArrowItem(newEquipmentItem as ArrowItemData, currentEquipmentItem as ArrowItemData);
            }
            else
            {
                CompareCombatItem(newEquipmentItem as CombatItemData, currentEquipmentItem as CombatItemData, slotType);
            }
        }
        /// <summary>
        /// Runs only with a ranged weapon equipped; otherwise nothing changes. New damage is the
        /// current physical range plus the new arrow minus the equipped arrow, with a missing arrow
        /// counted as zero. Example: a current range of 10-14, swapping a 2-3 arrow for a 4-6
        /// arrow, gives 12-17.
        /// </summary>
        private void CompareArrowItem(ArrowItemData newArrowItem, ArrowItemData currentArrowItem)
        {
            WeaponItemData weaponEquiped = Inventory.GetEquippedItem(SlotType.Weapon) as WeaponItemData;

            if (weaponEquiped && weaponEquiped.WeaponClass == WeaponClass.Range)
            {
                Vector2Int physicalDamage = Inventory.GetPhysicalDamage();
                Vector2Int newPhysicalDamage = physicalDamage + GetDamageData(newArrowItem?.Damage) - GetDamageData(currentArrowItem?.Damage);

                RangeComparison(physicalAttack, newPhysicalDamage, physicalDamage);
            }
        }
        private void CompareCombatItem(CombatItemData newCombatItem, CombatItemData currentCombatItem, SlotType slotType)
        {
            BaseAttributes currentCombatAttributes = GetCombatAttributes(currentCombatItem);
            BaseAttributes newCombatAttributes = GetCombatAttributes(newCombatItem);

            BaseAttributes currentPlayerAttributes = new BaseAttributes(Attributes.VitalityTotal, Attributes.StrengthTotal, Attributes.DexterityTotal, Attributes.WisdomTotal, Attributes.TotalCriticalChance);
            // Adds the player totals to the new item's bonuses and subtracts the equipped item's:
            // Strength 20 with a +3 item replaced by a +5 item gives 22. The operators build new
            // objects, so currentPlayerAttributes is not changed.
            BaseAttributes newAttributes = new BaseAttributes(currentPlayerAttributes + newCombatAttributes - currentCombatAttributes);

            WeaponItemData newWeapon;

            // COMPARE WEAPON
            if (slotType == SlotType.Weapon)
            {
                newWeapon = newCombatItem as WeaponItemData;

                ShieldItemData shieldEquiped = Inventory.GetEquippedItem(SlotType.Shield) as ShieldItemData;
                // A null new weapon counts as not a shield class. So whenever IsClassWithShield is
                // false or there is no weapon, an equipped shield's bonuses are removed from the
                // preview.
                bool isClassWithShield = newWeapon ? Inventory.IsClassWithShield(newWeapon) : false;

                if (shieldEquiped && !isClassWithShield)
                {
                    newAttributes.SubtractAttributes(shieldEquiped);
                }
            }
            else
            {
                // For other slots, the equipped weapon is the one whose damage is previewed,
                // scaled by the new attributes.
                newWeapon = Inventory.GetEquippedItem(SlotType.Weapon) as WeaponItemData;

                // COMPARE DEFENSE
                if (slotType == SlotType.Armor || slotType == SlotType.Shield)
                {
                    // Only armor and shield change defense; other slots leave the defense text as
                    // it was.
                    CompareDefenseItem(newCombatItem as DefenseItemData, currentCombatItem as DefenseItemData);
                }
            }

            CompareBaseAttributes(currentPlayerAttributes, newAttributes);
            CompareDamage(newWeapon, newAttributes);
        }
        /// <summary>
        /// Writes the new attribute values, critical chance and HP, MP and SP maxima. Attributes
        /// recalculates max HP from the new Vitality, max MP from Wisdom and max SP from Strength.
        /// </summary>
        private void CompareBaseAttributes(BaseAttributes currentAttributes, BaseAttributes newAttributes, bool canUpdateStatus = true)
        {
            ValueComparison(vitality, currentAttributes.Vitality, newAttributes.Vitality);
            ValueComparison(strength, currentAttributes.Strength, newAttributes.Strength);
            ValueComparison(dexterity, currentAttributes.Dexterity, newAttributes.Dexterity);
            ValueComparison(wisdom, currentAttributes.Wisdom, newAttributes.Wisdom);

            CriticalComparison(currentAttributes.Dexterity, newAttributes.Dexterity, currentAttributes.CriticalChance, newAttributes.CriticalChance);

            int newMaxHP = Attributes.CalculateMaxHP(newAttributes.Vitality);
            int newMaxMP = Attributes.CalculateMaxMP(newAttributes.Wisdom);
            int newMaxSP = Attributes.CalculateMaxSP(newAttributes.Strength);

            PointsComparison(heathValue, Attributes.CurrentHP, Attributes.HPPercentage, Attributes.MaxHP, newMaxHP, canUpdateStatus);
            PointsComparison(manaValue, Mathf.RoundToInt(Attributes.CurrentMP), Attributes.MPPercentage, Attributes.MaxMP, newMaxMP, canUpdateStatus);
            PointsComparison(staminaValue, Mathf.RoundToInt(Attributes.CurrentSP), Attributes.SPPercentage, Attributes.MaxSP, newMaxSP, canUpdateStatus);
        }
        private void CompareDefenseItem(DefenseItemData newDefenseItem, DefenseItemData currentDefenseItem)
        {
            // An empty slot counts as 0 armor. Example: defense 30 with an 8-armor item replaced
            // by a 12-armor one gives 34.
            int newArmorDefense = newDefenseItem ? Inventory.GetItemArmor(newDefenseItem) : 0;
            int currentArmorDefense = currentDefenseItem ? Inventory.GetItemArmor(currentDefenseItem) : 0;

            int newTotalDefense = Attributes.Defense + newArmorDefense - currentArmorDefense;

            ValueComparison(defense, Attributes.Defense, newTotalDefense);
        }
        /// <summary>
        /// Builds the new ranges from scratch: the weapon's basic damage plus its attribute scaling
        /// from the given attributes, and magic damage only when MagicAvailable is true. For ranged
        /// weapons it also adds the equipped arrow's damage. Without a weapon both ranges stay 0 -
        /// 0. The results are compared with the Inventory's current ranges.
        /// </summary>
        private void CompareDamage(WeaponItemData weaponToCompare, BaseAttributes attributes)
        {
            Vector2Int currentPhysicalDamage = Inventory.GetPhysicalDamage();
            Vector2Int currentMagicDamage = Inventory.GetMagicDamage();

            Vector2Int newPhysicalDamage = Vector2Int.zero;
            Vector2Int newMagicDamage = Vector2Int.zero;

            if (weaponToCompare)
            {
                newPhysicalDamage = Inventory.GetBasicWeaponDamage(weaponToCompare, weaponToCompare.PlayerPhysicalDamage);
                int physicalDamageValue = Attributes.CalculateDamageScale(weaponToCompare.PlayerPhysicalDamage, attributes.Strength, attributes.Dexterity, attributes.Wisdom);
                newPhysicalDamage += physicalDamageValue.ToVector();

                if (weaponToCompare.MagicAvailable)
                {
                    newMagicDamage = Inventory.GetBasicWeaponDamage(weaponToCompare, weaponToCompare.Magic.PlayerMagicDamage);
                    int magicDamageValue = Attributes.CalculateDamageScale(weaponToCompare.Magic.PlayerMagicDamage, attributes.Strength, attributes.Dexterity, attributes.Wisdom);
                    newMagicDamage += magicDamageValue.ToVector();
                }

                ArrowItemData arrowEquipped = Inventory.GetEquippedItem(SlotType.Arrow) as ArrowItemData;
                if (arrowEquipped && weaponToCompare.WeaponClass == WeaponClass.Range)
                {
                    newPhysicalDamage += arrowEquipped.Damage.Value;
                }
            }

            RangeComparison(physicalAttack, newPhysicalDamage, currentPhysicalDamage);
            RangeComparison(magicAttack, newMagicDamage, currentMagicDamage);
        }

        /// <summary>
        /// A missing damage entry counts as zero, so an empty arrow slot adds or removes nothing.
        /// </summary>
        private Vector2Int GetDamageData(BattleSystem.DamageData damageData)
        {
            if (damageData == null)
            {
                return Vector2Int.zero;
            }
            else
            {
                return damageData.Value;
            }
        }
        /// <summary>
        /// An empty slot yields all zeros from the parameterless constructor, so it adds or removes
        /// nothing in the sums.
        /// </summary>
        private BaseAttributes GetCombatAttributes(CombatItemData combatItem)
        {
            if (combatItem)
            {
                return new BaseAttributes(combatItem.Vitality, combatItem.Strength, combatItem.Dexterity, combatItem.Wisdom, combatItem.CriticalChance);
            }
            else
            {
                return new BaseAttributes();
            }
        }

        /// <summary>
        /// Colors by the sign of new minus current and always shows the new value. Equal values are
        /// white.
        /// </summary>
        private void ValueComparison(TMP_Text tmp, int currentAttributes, int newAttributes)
        {
            float result = newAttributes - currentAttributes;

            if (result > 0)
            {
                tmp.color = Settings.PositiveAttributeColor;
            }
            else if (result < 0)
            {
                tmp.color = Settings.NegativeAttributeColor;
            }
            else
            {
                tmp.color = Color.white;
            }

            tmp.text = newAttributes.ToString();
        }
        /// <summary>
        /// The maximum decides first and the minimum only breaks a tie. For example, a new range of
        /// 10 - 20 against a current 12 - 18 counts as a rise, because the maximum went from 18 to
        /// 20.
        /// </summary>
        private void RangeComparison(TMP_Text tmp, Vector2Int newItem, Vector2Int currentItem)
        {
            Vector2Int result = newItem - currentItem;

            if (result.y > 0)
            {
                tmp.color = Settings.PositiveAttributeColor;
            }
            else if (result.y < 0)
            {
                tmp.color = Settings.NegativeAttributeColor;
            }
            else if (result.x > 0)
            {
                tmp.color = Settings.PositiveAttributeColor;
            }
            else if (result.x < 0)
            {
                tmp.color = Settings.NegativeAttributeColor;
            }
            else
            {
                tmp.color = Color.white;
            }

            tmp.text = MinMaxString(newItem);
        }
        /// <summary>
        /// Shows current/max. When the max changes, the max is colored; with canUpdateStatus the
        /// current value is also rescaled to newMax times currentPercentage and colored. Example:
        /// 80/100 with a percentage of 0.8 and a new max of 120 shows 96/120. An unchanged max
        /// gives plain text.
        /// </summary>
        private void PointsComparison(TMP_Text tmp, int current, float currentPercentage, int oldMax, int newMax, bool canUpdateStatus)
        {
            string currentString = current.ToString();
            string newString = newMax.ToString();

            if (newMax > oldMax)
            {
                if (canUpdateStatus)
                {
                    currentString = Mathf.RoundToInt(newMax * currentPercentage).ToString();
                    currentString = currentString.AddRichTextColor(Settings.PositiveAttributeColor);
                }

                newString = newString.AddRichTextColor(Settings.PositiveAttributeColor);
            }
            else if (newMax < oldMax)
            {
                if (canUpdateStatus)
                {
                    currentString = Mathf.RoundToInt(newMax * currentPercentage).ToString();
                    currentString = currentString.AddRichTextColor(Settings.NegativeAttributeColor);
                }

                newString = newString.AddRichTextColor(Settings.NegativeAttributeColor);
            }

            tmp.text = currentString + "/" + newString;
        }

        private void CriticalComparison(int currentDex, int newDex, float currentCC, float newCC)
        {
            // Both sides use Attributes' own totals. The new value comes from
            // SimulateCriticalChance, given only the Dexterity and critical-chance differences;
            // one more Dexterity with no item change passes 1 and 0.
            float currentCalculatedCC = Attributes.TotalCriticalChance;

            int dexDiff = newDex - currentDex;
            float CCDiff = newCC - currentCC;

            float newCalculatedCC = Attributes.SimulateCriticalChance(dexDiff, CCDiff);

            if (newCalculatedCC > currentCalculatedCC)
            {
                criticalChance.color = Settings.PositiveAttributeColor;
            }
            else if (newCalculatedCC < currentCalculatedCC)
            {
                criticalChance.color = Settings.NegativeAttributeColor;
            }
            else
            {
                criticalChance.color = Color.white;
            }

            criticalChance.text = string.Format("{0:0.##}%", newCalculatedCC);
        }

        /// <summary>
        /// For example, (5, 9) prints as 5 - 9.
        /// </summary>
        private string MinMaxString(Vector2Int value)
        {
            return $"{value.x} - {value.y}";
        }
        #endregion
    }

    /// <summary>
    /// Mutable holder for four attributes and a critical chance. The + and - operators combine
    /// field by field into a new instance and leave their operands unchanged. SubtractAttributes
    /// changes the instance in place.
    /// </summary>
    public class BaseAttributes
    {
        public int Vitality { get; private set; }
        public int Strength { get; private set; }
        public int Dexterity { get; private set; }
        public int Wisdom { get; private set; }
        public float CriticalChance { get; private set; }

        public BaseAttributes()
        {

        }
        /// <summary>
        /// Copy constructor. SubtractAttributes can change the copy without affecting the source.
        /// </summary>
        public BaseAttributes(BaseAttributes baseAttributes)
        {
            Vitality = baseAttributes.Vitality;
            Strength = baseAttributes.Strength;
            Dexterity = baseAttributes.Dexterity;
            Wisdom = baseAttributes.Wisdom;
            CriticalChance = baseAttributes.CriticalChance;
        }
        public BaseAttributes(int vitality, int strength, int dexterity, int wisdom, float criticalChance)
        {
            Vitality = vitality;
            Strength = strength;
            Dexterity = dexterity;
            Wisdom = wisdom;
            CriticalChance = criticalChance;
        }

        /// <summary>
        /// Removes an item's bonuses in place. It is used to drop an equipped shield from a weapon
        /// preview.
        /// </summary>
        public void SubtractAttributes(CombatItemData combatItem)
        {
            Vitality -= combatItem.Vitality;
            Strength -= combatItem.Strength;
            Dexterity -= combatItem.Dexterity;
            Wisdom -= combatItem.Wisdom;
            CriticalChance -= combatItem.CriticalChance;
        }

        public static BaseAttributes operator +(BaseAttributes baseAttributesA, BaseAttributes baseAttributesB)
        {
            return new BaseAttributes()
            {
                Vitality = baseAttributesA.Vitality + baseAttributesB.Vitality,
                Strength = baseAttributesA.Strength + baseAttributesB.Strength,
                Dexterity = baseAttributesA.Dexterity + baseAttributesB.Dexterity,
                Wisdom = baseAttributesA.Wisdom + baseAttributesB.Wisdom,
                CriticalChance = baseAttributesA.CriticalChance + baseAttributesB.CriticalChance,
            };
        }

        public static BaseAttributes operator -(BaseAttributes baseAttributesA, BaseAttributes baseAttributesB)
        {
            return new BaseAttributes()
            {
                Vitality = baseAttributesA.Vitality - baseAttributesB.Vitality,
                Strength = baseAttributesA.Strength - baseAttributesB.Strength,
                Dexterity = baseAttributesA.Dexterity - baseAttributesB.Dexterity,
                Wisdom = baseAttributesA.Wisdom - baseAttributesB.Wisdom,
                CriticalChance = baseAttributesA.CriticalChance - baseAttributesB.CriticalChance,
            };
        }
    }
}
