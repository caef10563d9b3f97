/*
 * Checks the data layer. Settings load from the shipped EnvironmentSettings asset, item data
 * objects compare equal by name and serve as dictionary keys, items follow kind and stacking
 * rules, and recipes index their bundles.
 */
using System;
using System.Collections.Generic;
using Eltato.AssetManagement;
using Eltato.Data;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    public class DataTests : EngineTest
    {
        [Fact]
        public void SettingsComeFromTheShippedAsset()
        {
            var asset = AssetManager.LoadAssetSync<EnvironmentSettings>("Settings/EnvironmentSettings");

            // The static GameSettings tree exposes the very bat settings object that the loaded
            // asset holds, not a copy.
            Assert.Same(asset.AreasSettings.Cave.Bat, GameSettings.Areas.Cave.Bat);
            Assert.Equal(2f, GameSettings.Areas.Cave.Bat.Speed);
            Assert.Equal(new Vector2Int(5, 6), GameSettings.Item.PotionsLimit);
            Assert.Equal(99, GameSettings.Player.Status.MaxLevel);
        }

        [Fact]
        public void ItemsWithOneNameAreOneKey()
        {
            // Two separate instances share one name. Equality and the dictionary treat them as one
            // key, so SetValue through swordB overwrites swordA's entry instead of adding a
            // second.
            var swordA = Item<WeaponItemData>("Sword");
            var swordB = Item<WeaponItemData>("Sword");
            var inventory = new Dictionary<WeaponItemData, int> { { swordA, 2 } };

            Assert.True(swordA == swordB);
            Assert.Equal(2, inventory.GetValue(swordB));
            inventory.SetValue(swordB, 5);
            Assert.Equal(5, inventory[swordA]);
            Assert.Single(inventory);
            // GetValue on an absent key throws rather than returning a default.
            Assert.Throws<KeyNotFoundException>(() => inventory.GetValue(Item<WeaponItemData>("Axe")));
        }

        [Fact]
        public void DestroyedItemMatchesOnlyMissingItems()
        {
            var potion = Item<PotionItemData>("Potion");
            UnityEngine.Object.DestroyImmediate(potion);

            // Once destroyed, the potion matches null in ContainsItem, as a destroyed Unity object
            // compares equal to null.
            Assert.True(new List<PotionItemData> { potion }.ContainsItem(null));
            // The destroyed potion also no longer equals a live potion of the same name.
            Assert.False(potion == Item<PotionItemData>("Potion"));
        }

        [Fact]
        public void ItemKindStackAndEffectRules()
        {
            // The staff is loaded from the project's assets, unlike the in-memory items used
            // elsewhere in this class.
            var staff = AssetManager.LoadAssetSync<WeaponItemData>("Items/MageStaff");
            var potion = Item<PotionItemData>("Potion");

            Assert.False(staff.HasSpecialEffect);
            Assert.True(staff.MagicAvailable);
            Assert.True(potion.HasSpecialEffect);
            Assert.Equal(new Vector2Int(5, 6), potion.Limit);
            Assert.Equal(EquipmentType.Acessory, Item<AccessoryItemData>("Ring").EquipmentType);
        }

        [Fact]
        public void OnlyStackableItemsDropInQuantity()
        {
            // Quantity is true only for a stackable item such as a potion; a relic or a missing
            // item gives false.
            Assert.True(new ItemDropValue { item = Item<PotionItemData>("Potion") }.Quantity);
            Assert.False(new ItemDropValue { item = Item<RelicItemData>("Relic") }.Quantity);
            Assert.False(new ItemDropValue().Quantity);
        }

        [Fact]
        public void RefinementRecipeIndexesItsBundles()
        {
            var first = Item<CraftIngredientsData>("First");
            var second = Item<CraftIngredientsData>("Second");
            var recipe = new RefinementRecipe { refinementIngredients = { first, second } };

            Assert.Same(second, recipe[1]);
            recipe[0] = second;
            Assert.Same(second, recipe[0]);
            // Index 2 lies past the two bundles and throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => recipe[2]);
        }
    }
}
