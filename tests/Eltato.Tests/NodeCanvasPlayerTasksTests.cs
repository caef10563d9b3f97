/*
 * Tests the player graph's tasks against a fresh save slot and a reset player reference that holds
 * a new inventory with the default items. A UI scene is built for each test and disposed after it.
 * The gold, item and equipment tasks run with no agent and reach the player only through
 * PlayerReference. The interaction tasks take the interactable as their agent. Tests call Execute
 * or Check, press input actions or drive popup events, then assert on task status, blackboard
 * outputs, inventory contents and whether player input is active.
 */
using System;
using Eltato.Achievements;
using Eltato.Data;
using Eltato.NodeCanvas.Player;
using Eltato.NodeCanvas.Player.Inventory;
using Eltato.Persistence;
using Eltato.Player;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.Shared.NodeCanvas;
using Eltato.SkillEffects;
using Eltato.UI;
using Eltato.UI.Gameplay;
using NodeCanvas.Framework;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The player graph tasks (Eltato.NodeCanvas.Player) on a new game's player (the default inventory: a sword and a
    /// stack of potions), in a scene with the game's UI.
    /// </summary>
    public class NodeCanvasPlayerTasksTests : EngineTest, IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own UI scene, which Dispose
        /// tears down.
        /// </summary>
        private readonly UIScene scene = new UIScene();
        private readonly InventoryController inventory;

        public NodeCanvasPlayerTasksTests()
        {
            PersistenceManager.NewSlot();
            PlayerReference.Reset();
            // The inventory needs a high-gold achievement with a goal. 100000 is far above the 95
            // gold these tests reach.
            var highGold = ScriptableObject.CreateInstance<IntAchievementData>().Set("goal", 100000);
            inventory = new InventoryController().Set("highGoldIntAchievement", highGold);
            inventory.SetInventory(GameSettings.Player.DefaultInventory);
            // Only the status data and the inventory are supplied and the other two references
            // stay null, so only tasks that read status or inventory fit this setup.
            PlayerReference.SetReferences(null, new PlayerStatusData(), null, inventory);
        }

        public void Dispose()
        {
            // The Move action is zeroed so that the directional test's stick input does not carry
            // over into later tests.
            InputSystem.FindAction("Player/Move").Set(Vector2.zero);
            scene.Dispose();
        }

        /// <summary>An interactable scene object as its prefab holds it, the player standing in its trigger.</summary>
        private static T Interactable<T>() where T : Interactable
        {
            // The root stays inactive until Wire has filled the component's references, so
            // activation runs its setup with them in place, as in a prefab instance.
            var root = new GameObject(typeof(T).Name);
            root.SetActive(false);
            var interactable = root.AddComponent<T>();
            Inspector.Wire(interactable, root.transform);
            root.SetActive(true);
            // Calling the trigger method by hand puts a player collider in range without a physics
            // step.
            interactable.OnTriggerEnter2D(new GameObject("Player").AddComponent<BoxCollider2D>());
            return interactable;
        }

        [Fact]
        public void GoldTasksReadCompareAndTakeTheGoldButNeverMoreThanIsHeld()
        {
            // Tops the gold up to exactly 95, whatever amount the default inventory started with.
            inventory.AddGold(95 - inventory.Gold);
            var read = new GetPlayerGold();

            read.Execute(null, null);
            Assert.Equal(95, read.goldAmount.value);
            Assert.True(new CheckPlayerGold { value = 95 }.Check(null, null));
            Assert.False(new CheckPlayerGold { value = 96 }.Check(null, null));

            // 10% of 95 is 9.5, taken as 9, leaving 86. Asking next for 90, more than the 86 held,
            // still returns Success but leaves the gold at 86.
            new CollectPlayerGoldPercentage { percentage = 0.1f }.Execute(null, null);
            Assert.Equal(86, inventory.Gold);
            Assert.Equal(Status.Success, new CollectPlayerGold { gold = 90 }.Execute(null, null));
            Assert.Equal(86, inventory.Gold);
        }

        [Fact]
        public void ItemChecksSeeOnlyEquippedItemsOwnedRelicsAndCorruptionWhileItsEffectLasts()
        {
            var axe = ScriptableObject.CreateInstance<WeaponItemData>();
            var relic = ScriptableObject.CreateInstance<RelicItemData>();
            var hasRelic = new CheckRelic { relic = relic };
            var corruption = new CheckCorruption();
            var sight = new SeeCorruption();
            inventory.AddItem(axe);

            // The default inventory has a weapon equipped, so its weapon slot matches. The added
            // axe is owned but not equipped, so it does not match.
            Assert.True(new CheckEquippedItem { equipment = inventory.GetEquippedItem(SlotType.Weapon) }.Check(null, null));
            Assert.False(new CheckEquippedItem { equipment = axe }.Check(null, null));
            Assert.False(hasRelic.Check(null, null));
            inventory.AddItem(relic);
            Assert.True(hasRelic.Check(null, null));
            Assert.False(corruption.Check(null, null));
            // Corruption is reported only between the SeeCorruption effect's Start and End.
            sight.Start();
            Assert.True(corruption.Check(null, null));
            sight.End();
            Assert.False(corruption.Check(null, null));
        }

        [Fact]
        public void EquipmentWaitEndsWhenTheArsenalChanges()
        {
            var wait = new WaitPlayerChangeEquipment();
            var ring = ScriptableObject.CreateInstance<AccessoryItemData>();

            // The wait stays Running until equipment changes. Putting a ring in the primary
            // accessory slot turns it to Success without another Execute.
            Assert.Equal(Status.Running, wait.Execute(null, null));
            inventory.SetEquippedItem(ring, SlotType.PrimaryAcessory);

            Assert.Equal(Status.Success, wait.status);
        }

        [Fact]
        public void GiveItemEndsWhenItsPopupClosesOrForARelicTheHudsPopup()
        {
            // The popup starts hidden so that each Give can show it was GiveItem that opened it.
            var popup = scene.Make<UIManager>().Get<FullPopup>("fullPopup");
            popup.gameObject.SetActive(false);
            scene.Make<Notifications>();
            var axe = ScriptableObject.CreateInstance<WeaponItemData>();
            var relic = ScriptableObject.CreateInstance<RelicItemData>();
            // Runs the popup through its whole cycle (shown by GiveItem, fade-in end, a Submit
            // tap, fade-out end) and reads the task's status only after that.
            Status Give(ItemData item)
            {
                var give = new GiveItem { item = item };
                give.Execute(null, null);
                Assert.True(popup.gameObject.activeSelf);
                popup.OnFadeInEnd();
                UIScene.Tap("UI/Submit");
                popup.OnFadeOutEnd();
                return give.status;
            }

            Assert.Equal(Status.Success, Give(axe));
            Assert.Contains(axe, inventory.GetEquipmentItems(axe.EquipmentType));
            // A relic goes through the same popup cycle and ends up in HasRelic rather than in an
            // equipment list.
            Assert.Equal(Status.Success, Give(relic));
            Assert.True(inventory.HasRelic(relic));
        }

        [Fact]
        public void InteractionWaitEndsOnInteractAndLocksInputUntilTheInteractionEnds()
        {
            // A plain interactable, with the player already standing in its trigger.
            var door = Interactable<Interactable>();
            var wait = new WaitInteraction();

            wait.Execute(door, null);
            // A full press and release of Interact completes the wait and turns player input off.
            // Only InteractionEnd, on the same interactable, turns it back on.
            InputSystem.FindAction("Player/Interact").Press();
            InputSystem.FindAction("Player/Interact").Release();

            Assert.Equal(Status.Success, wait.status);
            Assert.False(PlayerReference.InputActive);
            new InteractionEnd().Execute(door, null);
            Assert.True(PlayerReference.InputActive);
        }

        [Fact]
        public void DirectionalWaitKeepsOnlyTheAllowedAxesOfTheFilterInForce()
        {
            var lever = Interactable<DirectionalInteractable>();
            var wait = new WaitDirectionalInteraction { directionFilter = DirectionFilter.Left | DirectionFilter.Right };
            var move = InputSystem.FindAction("Player/Move");

            wait.Execute(lever, null);
            // The filter allows only left and right at first, so a straight-up push leaves the
            // wait Running.
            move.Set(new Vector2(0, 1));
            Assert.Equal(Status.Running, wait.status);
            // The filter is switched to Up and a step is run before the next push. (-1, 1) then
            // ends the wait, and only the allowed vertical axis reaches the output, giving (0, 1).
            wait.directionFilter.value = DirectionFilter.Up;
            EngineLoop.Step(0.02f);
            move.Set(new Vector2(-1, 1));

            Assert.Equal(Status.Success, wait.status);
            Assert.Equal(new Vector2(0, 1), wait.outputDirection.value);
        }
    }
}
