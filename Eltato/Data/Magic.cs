/*
 * Groups a weapon's spell settings: mana cost, speed and duration, a projectile prefab, a
 * short-range hitbox with its own visual effect, and the damage to apply. PlayerDamageData pairs a
 * base damage with the player attribute it scales from and the percentage of that attribute used.
 */
using System;
using Eltato.BattleSystem;
using Eltato.Projectiles;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public class Magic
    {
        public int ManaCost => manaCost;
        public float Duration => duration;
        public float Speed => speed;
        public SpellProjectile SpellProjectile => spellProjectile;
        public HitBox ShortSpell => shortSpell;
        public Transform ShortSpellVFX => shortSpellVFX;

        public PlayerDamageData PlayerMagicDamage => playerMagicDamage;

        [SerializeField, Range(0, 100)] private int manaCost = 10;
        [SerializeField, Range(0, 20)] private float speed = 5f;
        [SerializeField, Range(0, 15)] private float duration = 2f;
        [SerializeField, Space] private SpellProjectile spellProjectile;
        
        // Short spell.
        [SerializeField] private HitBox shortSpell;
        /// <summary>
        /// The short spell is a hitbox with its own visual effect, separate from the projectile.
        /// </summary>
        [SerializeField] private Transform shortSpellVFX;
        [SerializeField] private PlayerDamageData playerMagicDamage;
    }
    
    [Serializable]
    public class PlayerDamageData
    {
        public BaseAttribute ScaleAttribute => scaleAttribute;
        public float PercentageScale => percentageScale;
        public DamageData DamageData => damage;

        [SerializeField] private BaseAttribute scaleAttribute = BaseAttribute.Strength;
        /// <summary>
        /// The percentage is limited to 0 to 200 in the inspector; new data starts at 100 on
        /// Strength.
        /// </summary>
        [SerializeField, Range(0f, 200f)] private float percentageScale = 100;
        [SerializeField] private DamageData damage;
    }
}
