/*
 * Describes a main weapon: a back sprite, material, animator override, weapon class, refinement
 * recipe, physical damage, an optional special move and spell settings. Spells are available only
 * for the Mage class, and the special move stays null on a weapon that has none.
 */
using Eltato.Shared.ExtensionMethods;
using UnityEngine;
using I2.Loc;
using Eltato.BattleSystem;
using JetBrains.Annotations;
using Sirenix.OdinInspector;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Weapon", fileName = "NewWeaponItemData")]
    public class WeaponItemData : CombatItemData, IRefinable
    {
        public override EquipmentType EquipmentType => EquipmentType.Weapon;
        
        /// <summary>
        /// Any one of four sources is enough: equipment effects, on-hit effects of the physical or
        /// the magic damage, or a special move; the magic damage is checked even when the class
        /// cannot cast.
        /// </summary>
        public override bool HasSpecialEffect =>  EquipmentEffects.Count > 0 || 
                                                  playerPhysicalDamage.DamageData.HitEffects.Count > 0 || 
                                                  magic.PlayerMagicDamage.DamageData.HitEffects.Count > 0 || 
                                                  specialMove != null;
        public bool HasSpecialMove => specialMove != null;
        public bool MagicAvailable => weaponClass == WeaponClass.Mage;
        
        public Sprite BackWeaponSprite => backWeaponSprite;
        public Material WeaponMaterial => weaponMaterial;
        public WeaponClass WeaponClass => weaponClass;
        public AnimatorOverrideController Animator => animator;
        public SpecialMove SpecialMove => specialMove;
        public PlayerDamageData PlayerPhysicalDamage => playerPhysicalDamage;
        public Magic Magic => magic;
        public RefinementRecipe RefinementRecipe => refinementRecipes;
        
        [SerializeField] private Sprite backWeaponSprite;
        [SerializeField] private Material weaponMaterial;
        [SerializeField] private WeaponClass weaponClass;
        [SerializeField] private AnimatorOverrideController animator;
        [SerializeField] private RefinementRecipe refinementRecipes;

        [Header("Damage")]
        [SerializeReference, CustomBox(true), SerializeField] private SpecialMove specialMove;
        [SerializeField] private PlayerDamageData playerPhysicalDamage;
        [SerializeField, CustomBox(true)] private Magic magic;
    }
}
