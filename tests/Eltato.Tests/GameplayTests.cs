/*
 * Tests the drop, save and load graph tasks and the title display against a GameplayController
 * built in the constructor. Its references hold inactive pickup prefabs made by Pickup: one
 * DropItem and the gold, silver and bronze coins. Drop scatters items and coins from the agent.
 * SaveDropItem and LoadDropItem move a chest's leftover drops through PersistenceManager under the
 * chest's save key. DisplayTitle shows a title through the controller's notifications.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.AssetManagement;
using Eltato.Data;
using Eltato.Gameplay;
using Eltato.NodeCanvas.Player.Inventory;
using Eltato.NodeCanvas.SceneObjects;
using Eltato.NodeCanvas.UI;
using Eltato.Persistence;
using Eltato.Persistence.Converters;
using Eltato.SceneObjects;
using Eltato.UI.Gameplay;
using I2.Loc;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The gameplay scene's controller spawning drops and showing titles, through the graph tasks
    /// that ask it.
    /// </summary>
    public class GameplayTests : EngineTest
    {
        private readonly PotionItemData potion = AssetManager.LoadAssetSync<PotionItemData>("Items/Potion");

        public GameplayTests()
        {
            // The chest tests save and load through this new slot.
            PersistenceManager.NewSlot();
            var dropItem = Pickup<DropItem>("DropItem");
            // Only the DropItem prefab gets a sprite renderer wired into its spriteRenderer field.
            dropItem.Set("spriteRenderer", dropItem.gameObject.AddComponent<SpriteRenderer>());
            var references = new GameplayReferences().Set("dropItem", dropItem)
                .Set("goldCoin", Pickup<Coin>("Gold")).Set("silverCoin", Pickup<Coin>("Silver")).Set("bronzeCoin", Pickup<Coin>("Bronze"));
            new GameObject("Gameplay").AddComponent<GameplayController>().Set("gameplayReferences", references);
        }

        /// <summary>An inactive prefab of a pickup with its body and its trigger.</summary>
        private static T Pickup<T>(string name) where T : Component
        {
            var prefab = new GameObject(name);
            // Inactive, so the prefab's components do not start before it is copied out.
            prefab.SetActive(false);
            var trigger = new GameObject("Trigger").AddComponent<BoxCollider2D>();
            trigger.transform.SetParent(prefab.transform);
            // Set returns the component, so the chain wires the body and the trigger and returns
            // the T.
            return prefab.AddComponent<T>().Set("rigidbody2d", prefab.AddComponent<Rigidbody2D>()).Set("triggerCollider", trigger);
        }

        [Fact]
        public void DropScattersItsItemsAndCoinsFromTheAgentAndReusesPooledItems()
        {
            // Worked counts: a single potion entry of 3 plus 1 gold and 2 bronze coins gives one
            // dropped item holding 3 potions and 3 coin objects.
            var drop = new DropValueData(new List<ItemDropValue> { new ItemDropValue { item = potion, amount = 3 } })
                .Set("goldCoins", 1).Set("bronzeCoins", 2);
            var agent = new GameObject("Enemy").transform;
            agent.position = new Vector3(3, 1, 0);
            var task = new Drop { dropDataValue = drop };

            task.Execute(agent, null);

            var item = Assert.Single(task.droppedItems.value);
            Assert.Equal((potion, 3), ((PotionItemData)item.Item, item.Amount));
            // Items start at the agent's position with a nonzero velocity.
            Assert.Equal(agent.position, item.transform.position);
            Assert.NotEqual(Vector2.zero, item.GetComponent<Rigidbody2D>().velocity);
            var coins = Object.FindObjectsOfType<Coin>();
            Assert.Equal(3, coins.Length);
            Assert.All(coins, coin => Assert.Equal(agent.position, coin.transform.position));

            // Once the fade-out ends, the next drop gets the same item object back instead of a
            // new one.
            item.OnFadeOutEnd();
            var again = new Drop { dropDataValue = drop };
            again.Execute(agent, null);
            Assert.Same(item, again.droppedItems.value.Single());
        }

        [Fact]
        public void LoadDropItemPlacesBackOnlyTheItemsLeftOnTheGround()
        {
            var chestData = ScriptableObject.CreateInstance<ChestData>();
            chestData.name = "Chest01";
            var chest = new GameObject("Chest").AddComponent<Chest>().Set("chestData", chestData);
            chest.transform.position = new Vector3(10, 0, 0);
            // Only the entry not marked collected should come back; the collected one has no
            // position set.
            var left = new DropItemSave { itemDropValue = new ItemDropValue { item = potion, amount = 2 }, position = (Vector2Data)new Vector3(1, 2, 0) };
            var collected = new DropItemSave { itemDropValue = new ItemDropValue { item = potion }, collected = true };
            PersistenceManager.Save(chest.SaveKey, new ChestSave(new List<DropItemSave> { left, collected }));
            var task = new LoadDropItem();

            task.Execute(chest, null);

            Assert.True(task.opened.value);
            var item = Assert.Single(task.outDrop.value);
            Assert.Equal((potion, 2), ((PotionItemData)item.Item, item.Amount));
            // Saved positions are relative to the chest: (1, 2) plus the chest at (10, 0) gives
            // (11, 2).
            Assert.Equal(new Vector3(11, 2, 0), item.transform.position);
            // A loaded item is placed with zero velocity rather than scattered.
            Assert.Equal(Vector2.zero, item.GetComponent<Rigidbody2D>().velocity);
        }

        [Fact]
        public void ChestSavesItsDropsLeftOnTheGroundWhenItsWatchStopsAndLoadsThemBack()
        {
            var chestData = ScriptableObject.CreateInstance<ChestData>();
            chestData.name = "Chest02";
            var chest = new GameObject("Chest").AddComponent<Chest>().Set("chestData", chestData);
            var drop = new Drop { dropDataValue = new DropValueData(new List<ItemDropValue> { new ItemDropValue { item = potion, amount = 2 } }) };
            drop.Execute(chest.transform, null);
            drop.droppedItems.value.Single().transform.position = new Vector3(1, 2, 0);
            var save = new SaveDropItem { droppedItems = drop.droppedItems.value };
            var load = new LoadDropItem();

            // With nothing dropped, the save task ends at once with Success.
            Assert.Equal(Status.Success, new SaveDropItem { droppedItems = new List<DropItem>() }.Execute(chest, null));
            // With drops it keeps running, and Stop writes them, so the load right after finds
            // them.
            Assert.Equal(Status.Running, save.Execute(chest, null));
            save.Stop();
            load.Execute(chest, null);

            Assert.True(load.opened.value);
            // The chest stays at the origin, so the relative (1, 2) comes back as (1, 2).
            Assert.Equal(new Vector3(1, 2, 0), load.outDrop.value.Single().transform.position);
        }

        [Fact]
        public void CoinSackScattersAndHoldsTheAmountItWasGiven()
        {
            var sack = Pickup<Coin>("Sack");
            // Pickup makes prefabs inactive, so the sack is turned on here.
            sack.gameObject.SetActive(true);

            new SetCoinSack { coinsAmount = 25 }.Execute(sack, null);

            var velocity = sack.GetComponent<Rigidbody2D>().velocity;
            // Worked: the x speed is 99 in either direction, and the y speed is +99.
            Assert.Equal((99f, 99f), (Mathf.Abs(velocity.x), velocity.y));
            Assert.Equal(25, sack.Get<int>("sackAmount"));
        }

        [Fact]
        public void DisplayTitleShowsTheTitleAfterTheDefeatDelayWhenAskedFor()
        {
            var hud = new GameObject("HUD");
            // The HUD stays inactive while its fields are wired from its children and the
            // controller is pointed at it. It is turned on only after that.
            hud.SetActive(false);
            var notifications = hud.AddComponent<Notifications>();
            Inspector.Wire(notifications, hud.transform);
            GameplayController.Instance.Set("notifications", notifications);
            AnalyticsTests.SetNewGamePlayer();
            hud.SetActive(true);
            var titleBox = hud.transform.Find("titleBox").gameObject;
            var task = new DisplayTitle { defeatDelay = true };
            task.title.localizedString = new LocalizedString("Areas/Forest");

            task.Execute(null, null);

            Assert.Equal("Areas/Forest", hud.transform.Find("title").GetComponent<Localize>().Term);
            // Worked timing: just after the welcome delay the box is still hidden. By the defeat
            // delay plus 0.1 s in all, it is shown.
            EngineLoop.Run(GameSettings.UI.DelayForWelcomeMessage + 0.1f);
            Assert.False(titleBox.activeSelf);
            EngineLoop.Run(GameSettings.UI.DelayForDefeatMessage - GameSettings.UI.DelayForWelcomeMessage);
            Assert.True(titleBox.activeSelf);
            Object.DestroyImmediate(hud);
        }
    }
}
