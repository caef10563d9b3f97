/*
 * Tests the asset manager over the addressables catalogue. Loading by address caches the asset
 * until its label is released, and loading by several labels gives their union keyed by each
 * asset's address. Instances made from a registered prefab are separate copies that are destroyed
 * once released. Items are written to JSON as their address and read back as the same loaded
 * instance, on their own or as dictionary keys through the converter.
 */
using System.Collections.Generic;
using Eltato.AssetManagement;
using Eltato.Data;
using Eltato.SceneObjects.WheelRitual;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace Eltato.Tests
{
    public class AssetManagementTests : EngineTest
    {
        [Fact]
        public void LoadByAddressReadsTheCatalogueOnce()
        {
            var potion = AssetManager.LoadAssetSync<ItemData>("Items/Potion");

            Assert.IsType<PotionItemData>(potion);
            Assert.Equal("Potion", potion.name);
            // The second load returns the same object, and an address that is not in the catalogue
            // gives null rather than throwing.
            Assert.Same(potion, AssetManager.LoadAssetSync<ItemData>("Items/Potion"));
            Assert.Null(AssetManager.LoadAssetSync<ItemData>("Items/Missing"));
        }

        [Fact]
        public void LoadByLabelsGivesTheUnionWithPrimaryKeys()
        {
            var herb = ScriptableObject.CreateInstance<CraftItemData>();
            Addressables.RegisterAsset("Tests/Herb", herb, "Tests.Craft");

            var assets = AssetManager.LoadAssetsFromKeySync<Object>(new[] { "Item", "Tests.Craft" });

            // Seven is the union: the assets labelled Item plus the herb, which is registered only
            // under Tests.Craft, so adding an Item asset changes this count.
            Assert.Equal(7, assets.Count);
            Assert.Equal("Tests/Herb", assets[herb]);
            Assert.Equal("Items/Potion", assets[AssetManager.LoadAssetSync<Object>("Items/Potion")]);
        }

        [Fact]
        public void ReleaseByLabelLetsTheNextLoadReadAgain()
        {
            var before = AssetManager.LoadAssetSync<ItemData>("Items/MageStaff");

            AssetManager.ReleaseAssetsFromKey("Item");

            // Releasing by label drops the cached copies, so this load reads a fresh object.
            Assert.NotSame(before, AssetManager.LoadAssetSync<ItemData>("Items/MageStaff"));
        }

        [Fact]
        public async System.Threading.Tasks.Task InstantiateByAddressGivesTheComponentOfACopy()
        {
            var prefab = new GameObject("WheelPrefab");
            var prefabWheel = prefab.AddComponent<Wheel>();
            Addressables.RegisterAsset("Tests/Wheel", prefab);

            var wheel = AssetManager.InstantiateAssetSync<Wheel>("Tests/Wheel");
            var second = await AssetManager.InstantiateAssetAsync<Wheel>("Tests/Wheel");

            Assert.NotNull(wheel);
            Assert.NotSame(prefabWheel, wheel);
            Assert.NotSame(wheel.gameObject, second.gameObject);
            AssetManager.ReleaseInstance(second.gameObject);
            EngineLoop.Step(0.02f);
            // The copy is checked after an engine step, once its destruction has taken effect.
            Assert.True(second == null);
        }

        [Fact]
        public void ItemIsWrittenAsItsAddressAndReadBack()
        {
            var potion = AssetManager.LoadAssetSync<ItemData>("Items/Potion");

            var json = JsonConvert.SerializeObject(potion);

            Assert.Equal("\"Items/Potion\"", json);
            Assert.Same(potion, JsonConvert.DeserializeObject<ItemData>(json));
        }

        [Fact]
        public void ItemDictionaryRoundTripsThroughAddresses()
        {
            var potion = AssetManager.LoadAssetSync<ItemData>("Items/Potion");
            var converter = new AssetDictionarySerializerConverter<ItemData, int>();

            var json = JsonConvert.SerializeObject(new Dictionary<ItemData, int> { { potion, 3 } }, converter);
            var back = JsonConvert.DeserializeObject<Dictionary<ItemData, int>>(json, converter);

            // The converter writes the dictionary's values as strings and turns them back into
            // ints when reading.
            Assert.Equal("{\"Items/Potion\":\"3\"}", json);
            Assert.Equal(3, back[potion]);
            // A stored key whose asset no longer loads is left out; the rest still loads.
            back = JsonConvert.DeserializeObject<Dictionary<ItemData, int>>("{\"Items/Gone\":\"1\",\"Items/Potion\":\"3\"}", converter);
            Assert.Equal(new[] { potion }, back.Keys);
        }
    }
}
