/*
 * At startup, gives the puppet's PlayerAnimator the weapon and shield currently equipped in
 * PlayerReference's inventory. It then initialises the animator with the player's characteristics,
 * using default characteristic data when PlayerReference has none.
 */
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;

namespace Eltato.Player
{
    public class PlayerPuppet : MonoBehaviour
    {
        [SerializeField]
        private Animator puppetPlayerAnimator;

        [SerializeField]
        private Animator puppetPrimaryAnimator;

        [SerializeField]
        private Animator puppetSecondaryAnimator;

        [SerializeField]
        private Animator puppetBackAnimator;

        [SerializeField]
        private Animator puppetCapeAnimator;

        [SerializeField]
        private PlayerAnimator animator;

        public Animator PuppetPlayerAnimator => puppetPlayerAnimator;

        public Animator PuppetPrimaryAnimator => puppetPrimaryAnimator;

        public Animator PuppetSecondaryAnimator => puppetSecondaryAnimator;

        public Animator PuppetBackAnimator => puppetBackAnimator;

        public Animator PuppetCapeAnimator => puppetCapeAnimator;

        /// <summary>
        /// A missing inventory leaves both items null, which SetEquipments treats as unarmed. The
        /// shield is only looked up when WeaponWithShield allows one, and the as casts give null
        /// for items of another type. The equipment is set before animator.Init runs.
        /// </summary>
        private void Start()
        {
            var data = PlayerReference.PlayerCharacteristic;
            var inventory = PlayerReference.Inventory;

            if (data == null) data = new PlayerCharacteristicData();
            WeaponItemData weaponItemData = null;
            ShieldItemData shieldItemData = null;

            if (inventory != null)
            {
                var withShield = inventory.WeaponWithShield();
                weaponItemData = inventory.GetEquippedItem(SlotType.Weapon) as WeaponItemData;
                if (withShield) shieldItemData = inventory.GetEquippedItem(SlotType.Shield) as ShieldItemData;
            }

            SetEquipments(weaponItemData, shieldItemData);
            animator.Init(data);
        }

        /// <summary>
        /// With no weapon, the weapon slots are cleared and the shield is hidden, even if a shield
        /// was passed in. Otherwise the shield sprites are set only when a shield exists, and its
        /// visibility follows that same check.
        /// </summary>
        private void SetEquipments(WeaponItemData currentWeapon, ShieldItemData currentShield)
        {
            if (currentWeapon == null)
            {
                animator.SetCurrentWeapon(null, null, null);

                animator.ShowShield(false);

                return;
            }

            animator.SetCurrentWeapon(currentWeapon.Animator, currentWeapon.BackWeaponSprite,
                currentWeapon.WeaponMaterial);

            if (currentShield)
            {
                animator.SetShield(currentShield.GameSprite);

                animator.SetShieldAutomation(
                    currentShield.GameSprite,
                    currentShield.SideShieldSprite,
                    currentShield.BackShieldSprite);
            }

            animator.ShowShield(currentShield);
            return;
        }
    }
}
