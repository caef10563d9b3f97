/*
 * Drives the gameplay HUD: the health, mana, stamina and experience bars, the equipped weapon,
 * shield and consumable slots, the boost and damage-status icons, and the missing-item
 * notifications. Init stores two sound callbacks, draws the equipment once, subscribes to
 * PlayerReference's attribute and arsenal events and fills the damage-icon map, and Destroy
 * removes those two subscriptions. Other code pushes changes through the Update, Notify, LevelUp
 * and GuardBreak methods. The stamina bar hides again after it is refilled: UpdateSP arms spTimer,
 * Update ticks it while armed, and its completion calls HideStamina.
 */
using Eltato.Data;
using Eltato.Player.References;
using Eltato.Shared;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Eltato.UI.Gameplay
{
    [Serializable]
    public class PlayerUI
    {
        /// <summary>
        /// These three properties are expression-bodied, so each access reads the current static
        /// settings and player references instead of a cached copy.
        /// </summary>
        private PlayerVisualSettings Visual => GameSettings.Player.Visual;

        private PlayerAttributes Attributes => PlayerReference.Attributes;

        private InventoryController Inventory => PlayerReference.Inventory;

        [SerializeField] GameObject levelUp;
        [SerializeField] GameObject guardBreak;
        [SerializeField] GameObject redScreen;

        [SerializeField] TextMeshProUGUI level;

        [SerializeField] Slider hpBar;
        [SerializeField] Slider mpBar;
        [SerializeField] Slider spBar;
        [SerializeField] Slider xpBar;
        [SerializeField] Slider lowMPNotificationBar;

        [SerializeField] GameObject noWeaponNotification;
        [SerializeField] GameObject noPrimaryPotionNotification;
        [SerializeField] GameObject noSecondaryPotionNotification;
        [SerializeField] GameObject noSubWeaponNotification;
        [SerializeField] GameObject noArrowNotification;

        [SerializeField] GameObject primaryBuildSelection;
        [SerializeField] GameObject secondaryBuildSelection;

        [SerializeField] Image weaponIcon;
        [SerializeField] Image shieldIcon;

        [Space, SerializeField] Image primaryPotionIcon;
        [SerializeField] Image secondaryPotionIcon;
        [SerializeField] Image subWeaponIcon;
        [SerializeField] Image arrowIcon;

        [Space, SerializeField] TextMeshProUGUI primaryPotionCount;
        [SerializeField] TextMeshProUGUI secondaryPotionCount;
        [SerializeField] TextMeshProUGUI subWeaponCount;
        [SerializeField] TextMeshProUGUI arrowCount;

        [SerializeField] GameObject attackBoostIcon;
        [SerializeField] GameObject magicBoostIcon;
        [SerializeField] GameObject heathBoostIcon;
        [SerializeField] GameObject manaBoostIcon;
        [SerializeField] GameObject staminaBoostIcon;
        [SerializeField] GameObject poisonIcon;
        [SerializeField] GameObject bleedIcon;
        [SerializeField] GameObject burningIcon;
        [SerializeField] GameObject electricIcon;
        [SerializeField] GameObject darkIcon;

        /// <summary>
        /// Filled in Init; SetActiveDamageIcon throws KeyNotFoundException for any DamageType not
        /// added there, or if Init has not run.
        /// </summary>
        readonly Dictionary<DamageType, GameObject> damageIcons = new Dictionary<DamageType, GameObject>();

        readonly Timer spTimer = new Timer();

        Action noItemSFX, lowManaSFX;

        /// <summary>
        /// Gates ticking in Update, so the timer only advances between a full-stamina UpdateSP and
        /// the next UpdateSP call.
        /// </summary>
        bool spTimerActive;

        /// <summary>
        /// Must run once before any Notify method, since those invoke the stored actions directly.
        /// A second call throws, because Dictionary.Add rejects the duplicate keys.
        /// </summary>
        public void Init(
            Action noItemSFX,
            Action lowManaSFX
        )
        {
            this.noItemSFX = noItemSFX;
            this.lowManaSFX = lowManaSFX;

            // Draws the arsenal right away because the event subscription below only reports later
            // changes.
            OnUpdateArsenal();
            spTimer.OnCompleted += HideStamina;

            PlayerReference.OnUpdateBaseAttributes += OnUpdateBaseAttributes;
            PlayerReference.OnUpdateArsenal += OnUpdateArsenal;

            damageIcons.Add(DamageType.Poison, poisonIcon);
            damageIcons.Add(DamageType.Bleed, bleedIcon);
            damageIcons.Add(DamageType.Burning, burningIcon);
            damageIcons.Add(DamageType.Electric, electricIcon);
            damageIcons.Add(DamageType.Dark, darkIcon);
        }

        public void SetActiveDamageIcon(DamageType damageType, bool enable) => damageIcons[damageType].SetActive(enable);

        public void Destroy()
        {
            PlayerReference.OnUpdateBaseAttributes -= OnUpdateBaseAttributes;
            PlayerReference.OnUpdateArsenal -= OnUpdateArsenal;
        }

        /// <summary>
        /// The owner must call this each frame, or the stamina hide timer never completes.
        /// </summary>
        public void Update()
        {
            if (spTimerActive)
                spTimer.FixedTick();
        }

        void OnUpdateBaseAttributes()
        {
            hpBar.value = Attributes.HPPercentage;
            mpBar.value = Attributes.MPPercentage;
            spBar.value = Attributes.SPPercentage;

            // Boosts are multipliers, so only values above 1 count: PhysicalBoost 1.2 shows the
            // icon and 1.0 hides it. Bonuses are additive and show above 0.
            attackBoostIcon.SetActive(Attributes.PhysicalBoost > 1f);
            magicBoostIcon.SetActive(Attributes.MagicBoost > 1f);
            heathBoostIcon.SetActive(Attributes.BonusHP > 0);
            manaBoostIcon.SetActive(Attributes.BonusMP > 0);
            staminaBoostIcon.SetActive(Attributes.BonusSP > 0);
        }

        void HideStamina() => spBar.gameObject.SetActive(false);

        public void OnUpdateArsenal()
        {
            EquipmentItemData weapon = Inventory.GetEquippedItem(SlotType.Weapon);
            EquipmentItemData shield = Inventory.GetEquippedItem(SlotType.Shield);

            // The item's bool conversion decides presence; an empty slot hides the icon and keeps
            // the old sprite.
            weaponIcon.gameObject.SetActive(weapon);
            if (weapon)
                weaponIcon.sprite = weapon.IconSprite;

            shieldIcon.gameObject.SetActive(shield);
            if (shield)
                shieldIcon.sprite = shield.IconSprite;

            // Exactly one of the two build markers is shown at a time.
            bool usingPrimaryBuild = Inventory.UsingPrimaryBuild;
            primaryBuildSelection.SetActive(usingPrimaryBuild);
            secondaryBuildSelection.SetActive(!usingPrimaryBuild);

            UpdateSlot(primaryPotionIcon, primaryPotionCount, SlotType.PrimaryPotion);
            UpdateSlot(secondaryPotionIcon, secondaryPotionCount, SlotType.SecondaryPotion);
            UpdateSlot(subWeaponIcon, subWeaponCount, SlotType.SubWeapon);
            UpdateSlot(arrowIcon, arrowCount, SlotType.Arrow);
        }

        /// <summary>
        /// An empty slot hides the icon and clears the counter, so no stale quantity remains
        /// visible.
        /// </summary>
        void UpdateSlot(Image icon, TextMeshProUGUI counter, SlotType slotType)
        {
            EquipmentItemData item = Inventory.GetEquippedItem(slotType);
            bool hasItem = item;
            icon.gameObject.SetActive(hasItem);
            if (hasItem)
            {
                icon.sprite = item.IconSprite;
                counter.text = Inventory.GetQuantityOfItem(item).ToString();
            }
            else
                counter.text = string.Empty;
        }

        public void UpdateHP(float percentage)
        {
            hpBar.value = percentage;

            // LowHealthPercentage is stored out of 100 while percentage is a fraction: with 25, a
            // value of 0.2 is at or below 0.25 and turns the red screen on.
            bool needRedScreen = percentage <= Visual.LowHealthPercentage / 100f;
            // At exactly 0 the red screen is turned off again.
            bool dead = percentage == 0;
            redScreen.SetActive(needRedScreen && !dead);
        }


        public void UpdateMP(float percentage) => mpBar.value = percentage;


        public void UpdateSP(float staminaPercentage)
        {
            // Skipping a repeated full value keeps an already running hide timer from restarting
            // and keeps a hidden bar from reappearing.
            if (spBar.value == 1f && staminaPercentage == 1f)
                return;

            // Any change first cancels a pending hide and shows the bar.
            spTimerActive = false;
            spBar.gameObject.SetActive(true);
            spBar.value = staminaPercentage;

            // Reads the slider back after assigning it, so the check uses the value the slider
            // holds. A full bar starts the countdown of TimeToHideStamina that ends in
            // HideStamina.
            if (spBar.value == 1f)
            {
                spTimerActive = true;
                spTimer.Set(Visual.TimeToHideStamina);
            }
        }

        public void UpdateXP() => xpBar.value = PlayerReference.Attributes.XPPercentage;

        public void UpdateLevel() => level.text = $"Lv. {Attributes.Level}";

        public void LevelUp()
        {
            UpdateLevel();
            // Resets the popup to its parent's origin before showing it, so each level-up starts
            // from the same place.
            levelUp.transform.localPosition = Vector3.zero;
            levelUp.SetActive(true);
        }

        public void GuardBreak() => guardBreak.SetActive(true);

        /// <summary>
        /// Only the stamina bar is hidden here; the other bars keep their last values.
        /// </summary>
        public void Die() => HideStamina();

        /// <summary>
        /// Shows the low-mana bar at the given fraction and plays the low-mana sound.
        /// </summary>
        public void NotifyLowMana(float percentage)
        {
            lowMPNotificationBar.value = percentage;
            lowMPNotificationBar.gameObject.SetActive(true);

            lowManaSFX.Invoke();
        }

        /// <summary>
        /// Each Notify method shows its own notification object and plays the shared no-item sound.
        /// </summary>
        public void NotifyNoWeapon()
        {
            noWeaponNotification.SetActive(true);
            noItemSFX.Invoke();
        }

        public void NotifyNoPrimaryPotion()
        {
            noPrimaryPotionNotification.SetActive(true);
            noItemSFX.Invoke();
        }

        public void NotifyNoSecondaryPotion()
        {
            noSecondaryPotionNotification.SetActive(true);
            noItemSFX.Invoke();
        }

        public void NotifyNoSubWeapon()
        {
            noSubWeaponNotification.SetActive(true);
            noItemSFX.Invoke();
        }

        public void NotifyNoArrow()
        {
            noArrowNotification.SetActive(true);
            noItemSFX.Invoke();
        }
    }
}
