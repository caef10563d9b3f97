/*
 * Builds scene objects under one room GameObject. Each object is created inactive, given its
 * serialized references by Inspector.Wire, and only then activated. Tests drive the objects with
 * simulated trigger and collision deliveries, input actions, taps and engine steps. The
 * constructor resets PlayerReference and registers a fresh InventoryController holding the default
 * inventory, which the coins, drops and save point read and change. Dispose destroys the room,
 * steps the engine once and zeroes the move action, so no objects or input carry into the next
 * test. Tests that subscribe to static events unsubscribe again within the test.
 */
using System;
using System.Collections.Generic;
using Eltato.Achievements;
using Eltato.Data;
using Eltato.ObjectPooling;
using Eltato.Player;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.SceneObjects.Obstacles;
using Eltato.Shared;
using Eltato.Shared.NodeCanvas;
using Eltato.UI;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The scene objects (Eltato.SceneObjects) as a room holds them, met by a player body (a rigidbody with a
    /// collider and the item collector) with a new game's inventory.
    /// </summary>
    public class SceneObjectsTests : SaveFolderTest
    {
        /// <summary>
        /// Parent of everything New creates, so the single Destroy in Dispose removes the whole
        /// test scene.
        /// </summary>
        private readonly GameObject room;
        private readonly InventoryController inventory;

        public SceneObjectsTests()
        {
            PlayerReference.Reset();
            room = new GameObject("Room");
            // Set fills the controller's private fields for a gold achievement and for the
            // fast-travel and reset relics. The save point test later adds the reset relic to
            // enable its button.
            var highGold = ScriptableObject.CreateInstance<IntAchievementData>().Set("goal", 100000);
            inventory = new InventoryController().Set("highGoldIntAchievement", highGold)
                .Set("fastTravelRelic", Item<RelicItemData>("FastTravel")).Set("relicResetAttributes", Item<RelicItemData>("Reset"));
            inventory.SetInventory(GameSettings.Player.DefaultInventory);
            // Only the inventory is registered; the other references stay null.
            PlayerReference.SetReferences(null, null, null, inventory);
        }

        public override void Dispose()
        {
            // Unity defers Destroy to the end of the frame, so the zero-length step makes the
            // destruction happen before the next test builds its room.
            UnityEngine.Object.Destroy(room);
            EngineLoop.Step(0f);
            // A direction left on the move action would otherwise reach the next test's
            // directional prompts.
            InputSystem.FindAction("Player/Move").Set(Vector2.zero);
            base.Dispose();
        }

        /// <summary>An inactive object in the room, to be filled before it wakes.</summary>
        private GameObject New(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            // Parenting to the room ties the object's lifetime to the test.
            go.transform.SetParent(room.transform);
            return go;
        }

        /// <summary>A component whose empty serialized fields are filled as its prefab would fill them, then woken.</summary>
        private static T Wake<T>(T component) where T : Component
        {
            // Wiring comes before activation so that Awake and OnEnable see the filled fields.
            Inspector.Wire(component, component.transform);
            component.gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// The rigidbody and ItemCollector are added while the object is inactive. The returned
        /// collider is what deliveries pass as the entering body.
        /// </summary>
        private Collider2D Player()
        {
            var go = New("Player");
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<ItemCollector>();
            go.SetActive(true);
            return go.AddComponent<BoxCollider2D>();
        }

        [Fact]
        public void PromptShowsWithThePlayerInsideAndInteractingRunsTheCallbackOnceWithInputLockedUntilTheEnd()
        {
            var go = New("Door");
            var trigger = go.AddComponent<BoxCollider2D>();
            var interactable = Wake(go.AddComponent<Interactable>());
            var icon = interactable.Get<GameObject>("interactableIcon");
            int calls = 0;
            interactable.EnableInteraction(() => calls++);

            // Entering the trigger shows the icon; the first tap runs the callback and hides the
            // icon.
            EngineLoop.DeliverTrigger(trigger, Player());
            Assert.True(icon.activeSelf);
            UIScene.Tap("Player/Interact");
            // The second tap proves the callback runs only once per EnableInteraction.
            UIScene.Tap("Player/Interact");

            Assert.Equal(1, calls);
            Assert.False(icon.activeSelf || PlayerReference.InputActive);
            // Input stays locked from the interaction until InteractionEnd releases it.
            interactable.InteractionEnd();
            Assert.True(PlayerReference.InputActive);
        }

        [Fact]
        public void DirectionalPromptKeepsOnlyTheAxesItsFilterAllowsAndStaysArmedWhenNoneIsLeft()
        {
            var go = New("Valve");
            var trigger = go.AddComponent<BoxCollider2D>();
            var interactable = Wake(go.AddComponent<DirectionalInteractable>());
            var pushed = new List<Vector2>();
            interactable.EnableInteraction(pushed.Add, DirectionFilter.Up | DirectionFilter.Right);
            EngineLoop.DeliverTrigger(trigger, Player());
            var move = InputSystem.FindAction("Player/Move");

            // (-1, -1) holds only left and down, neither of which Up | Right allows, so nothing is
            // pushed and input stays unlocked.
            move.Set(new Vector2(-1, -1));
            Assert.Empty(pushed);
            Assert.True(PlayerReference.InputActive);
            // For (-1, 1), the left part is dropped and the up part kept, giving (0, 1). The
            // interaction then locks input.
            move.Set(new Vector2(-1, 1));

            Assert.Equal(new[] { new Vector2(0, 1) }, pushed);
            Assert.False(PlayerReference.InputActive);
        }

        [Fact]
        public void ADirectionalCallbackThatEnablesTheInteractionAgainStaysArmedForTheNextDirection()
        {
            var go = New("Lever");
            var trigger = go.AddComponent<BoxCollider2D>();
            var interactable = Wake(go.AddComponent<DirectionalInteractable>());
            var pushed = new List<Vector2>();
            void Rearm(Vector2 direction)
            {
                pushed.Add(direction);
                // Re-enabling from inside the callback is what keeps the next direction
                // deliverable.
                interactable.EnableInteraction(Rearm, DirectionFilter.Left | DirectionFilter.Right, false);
            }
            interactable.EnableInteraction(Rearm, DirectionFilter.Left | DirectionFilter.Right, false);
            EngineLoop.DeliverTrigger(trigger, Player());
            var move = InputSystem.FindAction("Player/Move");

            move.Set(Vector2.left);
            move.Set(Vector2.right);

            Assert.Equal(new[] { Vector2.left, Vector2.right }, pushed);
        }

        [Fact]
        public void RestingRaisesOnRestSaveAndOpensTheBonfireWhoseSaveButtonStopsTimeUntilTheSaveScreenCloses()
        {
            using var scene = new UIScene();
            var saveUI = scene.Make<SaveUI>(("saveButtons", new[] { scene.Make<SaveButton>() }));
            scene.Make<UIManager>(("saveUI", saveUI));
            // Hidden first so that its opening by OnOpenSaveUI can be seen.
            saveUI.gameObject.SetActive(false);
            // Holding the reset relic but not the fast-travel relic should leave only the reset
            // button interactable.
            inventory.AddItem(inventory.Get<RelicItemData>("relicResetAttributes"));
            var savePoint = scene.Make<SavePoint>();
            var bonfireUI = savePoint.Get<GameObject>("bonfireUI");
            bonfireUI.SetActive(false);
            var trigger = savePoint.Get<Interactable>("interactable").gameObject.AddComponent<BoxCollider2D>();
            int rests = 0;
            Action rested = () => rests++;

            // The event is static, so the handler is removed straight after the interaction to
            // keep it from firing in other tests.
            SavePoint.OnRestSave += rested;
            EngineLoop.DeliverTrigger(trigger, Player());
            UIScene.Tap("Player/Interact");
            SavePoint.OnRestSave -= rested;

            Assert.Equal(1, rests);
            Assert.True(bonfireUI.activeSelf);
            Assert.False(savePoint.Get<Button>("fastTravelBtn").interactable);
            Assert.True(savePoint.Get<Button>("resetAttributesBtn").interactable);
            savePoint.OnOpenSaveUI();
            Assert.True(saveUI.gameObject.activeSelf);
            // The save screen pauses time. Closing it sets timeScale back to 1 and returns
            // selection to the bonfire's first button.
            Assert.Equal(0f, Time.timeScale);
            saveUI.CloseSaveUI();
            Assert.Equal(1f, Time.timeScale);
            Assert.Same(savePoint.Get<Button>("firstBtn").gameObject, UIScene.Selected);

            // The end of the fade closes the bonfire menu and gives input back to the player.
            savePoint.OnFadeOutEnds();
            Assert.False(bonfireUI.activeSelf);
            Assert.True(PlayerReference.InputActive);
        }

        [Fact]
        public void CoinPaysIntoGoldOnlyAfterTimeToCollectAndGoesBackToThePool()
        {
            var go = New("Coin");
            go.AddComponent<Rigidbody2D>();
            // The coin set up here is the pool's prefab; SpawnPooledObject hands out the instance
            // that is then touched.
            var prefab = go.AddComponent<Coin>().Set("coinType", Coin.CoinType.Silver);
            Inspector.Wire(prefab, go.transform);
            var coin = prefab.SpawnPooledObject(Vector3.zero);
            var trigger = coin.Get<Collider2D>("triggerCollider");
            var player = Player();
            int gold = inventory.Gold;

            // Touching before TimeToCollectCoin has passed pays nothing.
            EngineLoop.DeliverTrigger(trigger, player);
            Assert.Equal(gold, inventory.Gold);
            // After waiting a little past TimeToCollectCoin, the next touch pays SilverCoinsValue,
            // matching the coin's Silver type, and starts the FadeOut state.
            EngineLoop.Run(GameSettings.Item.TimeToCollectCoin + 0.02f);
            EngineLoop.DeliverTrigger(trigger, player);
            Assert.Equal(gold + GameSettings.Item.SilverCoinsValue, inventory.Gold);
            Assert.Equal("FadeOut", coin.Get<Animator>("animator").CurrentState);

            coin.OnFadeOutEnd();
            Assert.False(coin.gameObject.activeSelf);
            // After the fade, the coin is inactive and back in the pool, so the next spawn from
            // the same prefab returns that same instance.
            Assert.Same(coin, prefab.SpawnPooledObject(Vector3.zero));
        }

        /// <summary>
        /// Builds an inactive drop worth one of the item, wired like its prefab. The item may be
        /// null when it is set after spawning.
        /// </summary>
        private DropItem NewDropItem(ItemData item)
        {
            var go = New("DropItem");
            go.AddComponent<Rigidbody2D>();
            var drop = go.AddComponent<DropItem>().Set("item", item).Set("amount", 1);
            Inspector.Wire(drop, go.transform);
            return drop;
        }

        [Fact]
        public void DroppedItemGoesIntoTheInventoryWhenTouchedOnceCollectible()
        {
            var lantern = Item<RelicItemData>("Lantern");
            // Spawned with no item and given one afterwards through SetItem.
            var drop = NewDropItem(null).SpawnPooledObject(Vector3.zero);
            drop.SetItem(lantern);

            EngineLoop.Run(GameSettings.Item.TimeToCollectItem + 0.02f);
            EngineLoop.DeliverTrigger(drop.Get<Collider2D>("triggerCollider"), Player());

            Assert.True(inventory.HasRelic(lantern));
            // Collecting clears the drop's item.
            Assert.Null(drop.Item);
        }

        [Fact]
        public void PlacedItemTakenInThisSlotDoesNotAppearWhenTheRoomIsBuiltAgain()
        {
            var lantern = Item<RelicItemData>("Lantern");
            var placed = NewDropItem(lantern);
            placed.gameObject.SetActive(true);
            EngineLoop.Run(0.1f);
            EngineLoop.DeliverTrigger(placed.Get<Collider2D>("triggerCollider"), Player());
            Assert.True(inventory.HasRelic(lantern));

            // A second drop of the same item stands for the room being built again in the same
            // save slot. Since the item was taken, the drop turns itself off.
            var again = NewDropItem(lantern);
            again.gameObject.SetActive(true);
            EngineLoop.Run(0.1f);
            Assert.False(again.gameObject.activeSelf);
        }

        [Fact]
        public void OneWayPlatformIgnoresThePlayerUntilItHasDroppedThroughAndCleared()
        {
            var go = New("Platform");
            var top = go.AddComponent<BoxCollider2D>();
            var platform = Wake(go.AddComponent<Platform>().Set("platformCollider", top));
            var player = Player();
            // With both boxes at the default 1×1 size, the player at y 1 sits on top of the
            // platform at the origin.
            player.transform.position = new Vector3(0, 1);

            platform.DisableCollision(player);
            EngineLoop.Step(0.02f);
            // At y 0.8 the player's box (0.3 to 1.3) still overlaps the platform's (-0.5 to 0.5),
            // so the collision must stay ignored.
            player.transform.position = new Vector3(0, 0.8f);
            EngineLoop.Step(0.02f);
            EngineLoop.Step(0.02f);
            Assert.True(Physics2D.GetIgnoreCollision(top, player));

            // At y -1.2 the player's box (-1.7 to -0.7) lies wholly below the platform. The ignore
            // is lifted and the platform component switches itself off.
            player.transform.position = new Vector3(0, -1.2f);
            EngineLoop.Step(0.02f);
            Assert.False(Physics2D.GetIgnoreCollision(top, player));
            Assert.False(platform.enabled);
        }

        [Fact]
        public void RidingPlatformCarriesABodyTouchingItAndGivesItBackOnLeaving()
        {
            var go = New("Lift");
            var platform = Wake(go.AddComponent<FixablePlatform>().Set("platformCollider", go.AddComponent<BoxCollider2D>()));
            var player = Player();
            Transform connected = null;
            // Records the transform last handed to OnAttachConnectedBody; null means detached.
            Action<Transform, Collider2D> attach = (body, _) => connected = body;

            PlayerReference.OnAttachConnectedBody += attach;
            // Contact parents the player to the lift and reports the lift as its connected body.
            EngineLoop.DeliverCollision(platform.Get<Collider2D>("platformCollider"), player);
            Assert.Same(go.transform, player.transform.parent);
            Assert.Same(go.transform, connected);
            EngineLoop.DeliverCollision(platform.Get<Collider2D>("platformCollider"), player, false);
            PlayerReference.OnAttachConnectedBody -= attach;

            // Leaving puts the player back under the room, its parent from New, and reports null.
            Assert.Same(room.transform, player.transform.parent);
            Assert.Null(connected);
        }

        [Fact]
        public void BoxWeighsItsTypesMassOnlyWhilePushedAndFallsStraightWithItsHitBoxOn()
        {
            // The floor is on layer 8, the only layer in the box's groundLayer mask 1 << 8.
            var floor = new GameObject("Floor") { layer = 8 }.AddComponent<BoxCollider2D>();
            floor.transform.SetParent(room.transform);
            floor.transform.position = new Vector3(0, -0.5f);
            floor.size = new Vector2(10, 1);
            var go = New("Box");
            var body = go.AddComponent<Rigidbody2D>();
            // An offset of 0.5 puts the box's bottom at y 0, exactly on the floor's top (center
            // -0.5, height 1).
            go.AddComponent<BoxCollider2D>().offset = new Vector2(0, 0.5f);
            var box = Wake(go.AddComponent<MovingBox>().Set("movingBoxType", MovingBoxType.BigBox).Set("groundLayer", (LayerMask)(1 << 8)));
            var hitBox = box.Get<BattleSystem.HitBox>("hitBox").gameObject;

            // 999 is the idle mass. Pushing swaps in the big box's mass from the settings, and
            // releasing restores 999.
            Assert.Equal(999, body.mass);
            box.EnableInteraction();
            Assert.Equal(GameSettings.SceneObjects.BigBoxMass, body.mass);
            box.DisableInteraction();
            Assert.Equal(999, body.mass);

            // Without the floor, the box counts as falling: its hit box turns on and X is frozen
            // so it drops straight down. With the floor back, both are undone.
            floor.enabled = false;
            EngineLoop.Step(0.02f);
            Assert.True(hitBox.activeSelf && body.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionX));
            floor.enabled = true;
            EngineLoop.Step(0.02f);
            Assert.False(hitBox.activeSelf || body.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionX));
        }

        [Fact]
        public void RopeRingTellsWhenTheRangeIsEnteredAndLeft()
        {
            var go = New("Ring");
            var range = go.AddComponent<CircleCollider2D>();
            var ring = Wake(go.AddComponent<RopeRing>().Set("activationCollider", range));
            var player = Player();
            var heard = new List<(string, RopeRing)>();
            Action<RopeRing> inside = r => heard.Add(("inside", r)), outside = r => heard.Add(("outside", r));

            RopeRing.OnPlayerInsideRange += inside;
            RopeRing.OnPlayerOutsideRange += outside;
            EngineLoop.DeliverTrigger(range, player);
            EngineLoop.DeliverTrigger(range, player, false);
            RopeRing.OnPlayerInsideRange -= inside;
            RopeRing.OnPlayerOutsideRange -= outside;

            // Each event carries the ring that raised it, in enter-then-exit order.
            Assert.Equal(new[] { ("inside", ring), ("outside", ring) }, heard);
        }

        [Fact]
        public void PendulumStartsAtItsClampedAngleAndSwingsAsTheSineOfTimeAtTheSettingsVelocity()
        {
            float max = GameSettings.SceneObjects.PendulumMaxAngle, velocity = GameSettings.SceneObjects.PendulumVelocity;
            var go = New("Pendulum");
            var body = go.AddComponent<Rigidbody2D>();
            // Set 30° past the limit to show that the start angle is clamped.
            body.rotation = max + 30;
            Wake(go.AddComponent<PendulumObstacle>());

            EngineLoop.Step(0.02f);
            Assert.Equal(max, body.rotation, 2);
            EngineLoop.Run(0.5f);
            // sin(2.5π) is 1, matching the start at max. 25 × 0.02 s is the 0.5 s just run, so the
            // phase advances by elapsed time times the settings velocity.
            Assert.Equal(Mathf.Sin(2.5f * Mathf.PI + 25 * 0.02f * velocity) * max, body.rotation, 2);
        }

        [Fact]
        public void CocoonTakesAnImpulseUpToItsShakeForceOnEachRaiseWhileEnabled()
        {
            var go = New("Cocoon");
            var body = go.AddComponent<Rigidbody2D>();
            var shake = Wake(go.AddComponent<CocoonShake>()).Get<GameEvent>("shakeEvent");

            shake.Invoke();
            var kick = body.velocity;
            // An impulse J changes velocity by J / mass. A kick of up to CocoonShakeForce
            // therefore gives a speed above zero and at most CocoonShakeForce / mass.
            Assert.InRange(kick.magnitude, 1e-6f, GameSettings.SceneObjects.CocoonShakeForce / body.mass);
            // With the object inactive, raising the event leaves the velocity unchanged.
            go.SetActive(false);
            shake.Invoke();
            Assert.Equal(kick, body.velocity);
        }
    }
}
