using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Data;
using Eltato.Effects;
using Eltato.ObjectPooling;
using Eltato.SceneObjects;
using Eltato.Shared;
using Eltato.UI;
using TMPro;
using UnityEngine;

namespace Eltato.Gameplay
{
    /// <summary>
    /// The prefabs the gameplay scene spawns for everyone from its pools: the effect and damage
    /// popups, the elemental effect on a damaged body, and the items and coins of a drop.
    /// </summary>
    [Serializable]
    public class GameplayReferences
    {
        [Serializable]
        private class EffectTypeColor
        {
            public EffectType effectType;
            public TMP_ColorGradient color;
        }

        [Serializable]
        private class DamageTypeEffects
        {
            public DamageType damageType;
            public TMP_ColorGradient popupColor;
            public ParticleVFX tickDamageEffect;
        }

        [Header("Popups")]
        [SerializeField] private TextPopup effectPopup;
        [SerializeField] private TextPopup damagePopup;
        [SerializeField] private List<EffectTypeColor> effectColors = new List<EffectTypeColor>();
        [SerializeField] private List<DamageTypeEffects> damageEffects = new List<DamageTypeEffects>();

        [Header("Drops")]
        [SerializeField] private DropItem dropItem;
        [SerializeField] private Coin goldCoin;
        [SerializeField] private Coin silverCoin;
        [SerializeField] private Coin bronzeCoin;

        public void DefaultEffectPopup(Vector3 position, string text, EffectType effectType)
        {
            var color = effectColors.FirstOrDefault(c => c.effectType == effectType)?.color;
            effectPopup.SpawnPooledObject(position).SetText(text, color);
        }

        /// <summary>
        /// The damage-popup option of the gameplay settings (GameplayOptionsData.damagePopup), on by
        /// default as the option is; while it is off the player's damage shows no popup.
        /// </summary>
        public static bool DamagePopupActive { get; set; } = true;

        public void PlayerDamagePopup(Vector3 position, string text, DamageType damageType)
        {
            if (DamagePopupActive)
                damagePopup.SpawnPooledObject(position).SetText(text, GetDamageEffects(damageType)?.popupColor);
        }

        /// <summary>
        /// Plays the damage type's effect on the damaged body, following it; a type with no effect
        /// (a plain hit) shows none.
        /// </summary>
        public void AddTickDamageEffect(Transform body, DamageType damageType)
        {
            var effect = GetDamageEffects(damageType)?.tickDamageEffect;
            if (effect)
            {
                effect.SpawnPooledObject(body.position, Quaternion.identity, body);
            }
        }

        /// <summary>
        /// Scatters the drop's coins, objects and items from the position and gives back the items,
        /// so that a caller can follow their pickup.
        /// </summary>
        public List<DropItem> SpawnItems(IDrop drop, Vector3 position)
        {
            SpawnCoins(goldCoin, drop.GoldCoins, position);
            SpawnCoins(silverCoin, drop.SilverCoins, position);
            SpawnCoins(bronzeCoin, drop.BronzeCoins, position);

            foreach (var droppedObject in drop.DroppedObjects)
            {
                droppedObject.SpawnPooledObject(position);
            }

            var items = new List<DropItem>();
            foreach (var itemDropValue in drop.DroppedItems)
            {
                var item = SpawnItem(itemDropValue, position);
                item.AddRandomVelocity();
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Places one item where it lies, without scattering it, as a reloaded drop is placed back.
        /// </summary>
        public DropItem SpawnItem(ItemDropValue itemDropValue, Vector3 position)
        {
            var item = dropItem.SpawnPooledObject(position);
            item.SetItem(itemDropValue.item, itemDropValue.amount);
            return item;
        }

        private void SpawnCoins(Coin coin, int amount, Vector3 position)
        {
            for (int i = 0; i < amount; i++)
            {
                coin.SpawnPooledObject(position).AddRandomVelocity();
            }
        }

        private DamageTypeEffects GetDamageEffects(DamageType damageType) => damageEffects.FirstOrDefault(e => e.damageType == damageType);
    }
}
