/*
 * Defines throwable sub-weapons as stackable consumables. Each has a projectile prefab with launch
 * velocity, gravity, lifetime and cooldown, an animation type and category, damage scaled by a
 * player attribute, and trail visuals. The stack limit comes from global item settings.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Effects;
using Eltato.Projectiles;
using I2.Loc;
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Items/Inventory/Sub Weapon", fileName = "NewSubWeaponItemData")]
    public class SubWeaponItemData : ConsumableItemData
    {
        public override EquipmentType EquipmentType => EquipmentType.SubWeapon;
        public override Vector2Int Limit => GameSettings.Item.SubWeaponsLimit;
        /// <summary>
        /// Counts equipment effects or on-hit effects in the damage; this reads through
        /// playerDamage and its DamageData, so both must be set.
        /// </summary>
        public override bool HasSpecialEffect => EquipmentEffects.Count > 0 || playerDamage.DamageData.HitEffects.Count != 0;

        public Projectile Prefab => prefab;
        public SubWeaponType AnimationType => animationType;
        public SubWeaponCategory SubWeaponCategory => subWeaponCategory;
        public Vector2 Velocity => velocity;
        public float SubWeaponCooldown => subWeaponCooldown;
        public float MaximumLifetime => maximumLifetime;
        public float GravityScale => gravityScale;
        public PlayerDamageData PlayerDamage => playerDamage;
        public TrailData TrailData => trailData;

        [SerializeField] private Projectile prefab;
        [SerializeField] private SubWeaponType animationType;
        [SerializeField] private SubWeaponCategory subWeaponCategory;
        
        /// <summary>
        /// Both velocity components are held between 0 and 99 in the inspector.
        /// </summary>
        [Header("Settings"), SerializeField, VectorSlider(0, 99)] private Vector2 velocity;
        [SerializeField, Range(0f, 5f)] private float subWeaponCooldown;
        [SerializeField] private float gravityScale;
        [SerializeField, CustomBox(false)] private PlayerDamageData playerDamage;
        
        [Header("VFX"), SerializeField] private TrailData trailData;
        
        /// <summary>
        /// New assets start with a lifetime of 5.
        /// </summary>
        [SerializeField] private float maximumLifetime = 5f;
    }
}
