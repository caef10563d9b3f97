/*
 * Builds the gameplay scene in code and drives room loads through engine steps and trigger
 * deliveries. StartScene puts a MapData into the map settings and makes the player's collider, a
 * RoomLoader and a GameplayController; turning on the controller's object starts the start room's
 * load. Room makes each room prefab under an inactive parent and registers it with Addressables
 * under its address. Loads also take real time, so StepUntil polls with short sleeps. Dispose
 * waits for any load to end and restores the shipped map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Eltato.Gameplay;
using Eltato.Level;
using Eltato.Level.Map;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.Shared.Enums;
using Eltato.UI.Gameplay;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The gameplay scene made in code: its controller, the room loader and the player's body, on a
    /// map of two one-cell rooms side by side, "Rooms/A" (the start room, its door on the right) at
    /// (-1, 1) and "Rooms/B" (its door on the left) at (1, 1). Each test saves into a fresh folder.
    /// </summary>
    public class GameplayStartTests : SaveFolderTest
    {
        /// <summary>
        /// Taken from the settings when the test is built, so that Dispose can restore it after
        /// StartScene replaces it.
        /// </summary>
        private readonly MapData shippedMap = GameSettings.Map.MapData;
        private Collider2D body;

        public GameplayStartTests()
        {
            AnalyticsTests.SetNewGamePlayer();
        }

        public override void Dispose()
        {
            // A room load left running would drop the loads of the tests after this one.
            StepUntil(() => !LevelManager.IsLoading);
            // The map settings outlive the test, so the shipped map goes back in.
            GameSettings.Map.Set("mapData", shippedMap);
            base.Dispose();
        }

        /// <summary>Steps frames, a millisecond of real time apart, until the room load has done what is asked, for up to 2 s.</summary>
        private static bool StepUntil(Func<bool> done) => SpinWait.SpinUntil(() =>
        {
            // The sleep lets real time pass between frames, and each frame is a 0.02 s step.
            // SpinUntil gives up after 2000 ms and returns false, which the tests assert against.
            Thread.Sleep(1);
            EngineLoop.Step(0.02f);
            return done();
        }, 2000);

        /// <summary>A room prefab handed to the catalogue: one cell with one door, its spawn point a step inside.</summary>
        private static Room Room(string address, Transform prefabs, bool doorOnRight)
        {
            // The root takes the last part of the address as its name, for example "A" for
            // "Rooms/A".
            var root = new GameObject(Path.GetFileName(address));
            // The root sits under the inactive Prefabs object, so the prefab stays inactive in the
            // hierarchy.
            root.transform.SetParent(prefabs);
            var room = root.AddComponent<Room>().Set("roomArea", GameArea.Cave);
            room.FirstMap = new GameObject("Cell").AddComponent<MapReference>();
            room.FirstMap.transform.SetParent(room.transform);
            // The cell and door colliders are triggers so that EngineLoop.DeliverTrigger can put
            // the body in them.
            room.FirstMap.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            var door = new GameObject("Door").AddComponent<DoorMap>();
            door.transform.SetParent(room.FirstMap.transform);
            // Worked positions: a right door sits at x = 5 with its spawn at local x = -1, which
            // is x = 4, a step inside. A left door sits at x = -5 with its spawn at x = -4.
            door.transform.position = new Vector3(doorOnRight ? 5 : -5, 0);
            door.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            var spawn = new GameObject("Spawn").transform;
            spawn.SetParent(door.transform);
            spawn.localPosition = new Vector3(doorOnRight ? -1 : 1, 0);
            door.Set("spawnPoint", spawn);
            // The door is hooked onto the side of the cell it faces.
            if (doorOnRight) room.FirstMap.Right = door;
            else room.FirstMap.Left = door;
            // Registers the prefab under its address so the loader can find it by that address.
            Addressables.RegisterAsset(address, room.gameObject);
            return room;
        }

        /// <summary>Makes the scene, the map from its rooms, and starts it.</summary>
        private GameplayController StartScene()
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var map = ScriptableObject.CreateInstance<MapData>();
            // Slots are filled at (-1, 1), (1, 1), (-1, -1) and (1, -1); the two lower ones are
            // empty slots with no room.
            map.SetSize(Vector2Int.one);
            map.StartRoom = "Rooms/A";
            map[new SlotIndex(-1, 1)] = new MapSlot(Room("Rooms/A", prefabs.transform, true), new SlotIndex(-1, 1), "Rooms/A", "A");
            map[new SlotIndex(1, 1)] = new MapSlot(Room("Rooms/B", prefabs.transform, false), new SlotIndex(1, 1), "Rooms/B", "B");
            map[new SlotIndex(-1, -1)] = new MapSlot(new SlotIndex(-1, -1));
            map[new SlotIndex(1, -1)] = new MapSlot(new SlotIndex(1, -1));
            return StartScene(map);
        }

        /// <summary>Makes the scene on the map given, and starts it.</summary>
        private GameplayController StartScene(MapData map)
        {
            // Nothing but the settings hands this map to the controller.
            GameSettings.Map.Set("mapData", map);

            body = new GameObject("Player").AddComponent<BoxCollider2D>();
            var loader = new GameObject("RoomLoader").AddComponent<RoomLoader>().Set("fadeAnimator", new GameObject("Fade").AddComponent<Animator>());
            var scene = new GameObject("Gameplay");
            // Unity holds back the components of an inactive object, so the fields are set first.
            // Turning the object on then starts the controller with roomLoader and playerBody
            // already in place.
            scene.SetActive(false);
            var controller = scene.AddComponent<GameplayController>().Set("roomLoader", loader).Set("playerBody", body.transform);
            scene.SetActive(true);
            return controller;
        }

        [Fact]
        public void ANewGameStartsInTheStartRoomWithTheBodyAtItsDoorsSpawnPoint()
        {
            StartScene();

            // A new game starts in the map's StartRoom at its slot, with the body on the door's
            // spawn point and no cells explored yet.
            Assert.Equal(("Rooms/A", new SlotIndex(-1, 1)), (LevelManager.CurrentRoomInfo.Address, LevelManager.CurrentRoomInfo.Index));
            var spawn = UnityEngine.Object.FindObjectOfType<DoorMap>().SpawnPoint;
            Assert.Equal(spawn.position, body.transform.position);
            Assert.Equal(0f, MapManager.GetExplorationRate());
        }

        [Fact]
        public void AfterADoorTheSlotHoldsTheNewRoomAndTheCellsFoundAndTheSavedSlotStartsThere()
        {
            var controller = StartScene();
            // One engine step runs after the start, before any trigger is delivered.
            EngineLoop.Step(0.02f);

            // The body enters the start room's cell and then its door; the right-hand door leads
            // to Rooms/B. FindObjectOfType skips inactive objects, so it finds the loaded room,
            // not the prefab.
            EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<MapReference>().GetComponent<Collider2D>(), body);
            EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<DoorMap>().GetComponent<Collider2D>(), body);
            // The old room is released about a fixed step of real time before the new one is placed.
            Assert.True(StepUntil(() => LevelManager.CurrentRoomInfo.Address == "Rooms/B"));
            // OnGameSlotData writes the slot data that Load<GameSlotData> reads below.
            controller.OnGameSlotData();

            var slotData = PersistenceManager.Load<GameSlotData>();
            Assert.Equal("Rooms/B", slotData.roomAddress);
            // Both cells are listed in the order they were entered. Two of two cells found gives a
            // rate of 100.
            Assert.Equal(new[] { new Vector2(-1, 1), new Vector2(1, 1) }, slotData.discoveredSlots);
            Assert.Equal(100f, slotData.explorationRate);
            Assert.Equal(PlayerReference.Inventory.Gold, slotData.playerInventory.Gold);
            // Writes the slot to the test's save folder as slot 0.
            PersistenceManager.SaveSlotAsync(0).AsTask().Wait();

            // The engine and the slot are reset as for a new launch. Loading slot 0 and starting
            // again must begin in Rooms/B, not in the map's start room.
            EngineLoop.Reset();
            PersistenceManager.NewSlot();
            PersistenceManager.LoadSlotAsync(0).AsTask().Wait();
            StartScene();

            Assert.Equal("Rooms/B", LevelManager.CurrentRoomInfo.Address);
            Assert.True(MapManager.HasBeenDiscovered(new SlotIndex(1, 1)));
        }

        [Fact]
        public void ALoadThatThrowsOnTheWayStillLetsTheNextDoorLoadItsRoom()
        {
            int loads = 0;
            // Throws on the first load-finished call only; loads counts the calls, so every later
            // one passes.
            Action<Room, DoorDirection> failOnce = (room, door) => { if (loads++ == 0) throw new InvalidOperationException(); };
            LevelManager.OnLoadFinished += failOnce;
            try
            {
                StartScene();
                EngineLoop.Step(0.02f);

                EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<MapReference>().GetComponent<Collider2D>(), body);
                EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<DoorMap>().GetComponent<Collider2D>(), body);

                Assert.True(StepUntil(() => LevelManager.CurrentRoomInfo.Address == "Rooms/B"));
            }
            finally
            {
                // OnLoadFinished is static, so the handler is removed even when an assert fails.
                LevelManager.OnLoadFinished -= failOnce;
            }
        }

        /// <summary>
        /// The scene on a 4 x 4 map of three discovered one-cell rooms, each a save point: "Rooms/Low"
        /// (the start room) at (1, -1), "Rooms/Side" beside it at (2, -1) and "Rooms/High" above it at
        /// (1, 1); and the fast travel screen, opened at the start room.
        /// </summary>
        private FastTravelScreen StartAtASavePoint(UIScene scene, UnityEvent<string> onConfirmNewArea)
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var map = ScriptableObject.CreateInstance<MapData>();
            // A size of (2, 2) with indexes from -2 to 2, skipping 0, gives 16 slots, and each
            // starts empty.
            map.SetSize(new Vector2Int(2, 2));
            foreach (int x in new[] { -2, -1, 1, 2 })
                foreach (int y in new[] { -2, -1, 1, 2 })
                    map[new SlotIndex(x, y)] = new MapSlot(new SlotIndex(x, y));
            map.StartRoom = "Rooms/Low";
            var discovered = new List<Vector2>();
            foreach (var (address, index) in new[] { ("Rooms/Low", new SlotIndex(1, -1)), ("Rooms/Side", new SlotIndex(2, -1)), ("Rooms/High", new SlotIndex(1, 1)) })
            {
                // Each room's door is on the right, and its Rest point sits 2 units right of the
                // cell's centre.
                var room = Room(address, prefabs.transform, true);
                var rest = new GameObject("Rest").transform;
                rest.SetParent(room.FirstMap.transform);
                rest.localPosition = new Vector3(2, 0);
                // Each cell is a SavePoint whose special point is its Rest object.
                room.FirstMap.Set("referenceType", ReferenceType.SavePoint).Set("specialPoint", rest);
                map[index] = new MapSlot(room, index, address, address);
                discovered.Add(index);
            }
            // The three room slots are saved as discovered before the scene starts.
            PersistenceManager.Save(nameof(GameSlotData), new GameSlotData { discoveredSlots = discovered });
            StartScene(map);
            // The body stands in the start room's cell.
            EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<MapReference>().GetComponent<Collider2D>(), body);
            // The screen's confirm raises the given event with the chosen room's address.
            return scene.Make<FastTravelScreen>(("onConfirmNewArea", onConfirmNewArea));
        }

        [Fact]
        public void FastTravelToASavePointOfAnotherRoomLoadsItWithTheBodyAtItsSavePointAndTheInputOn()
        {
            using var scene = new UIScene();
            var savePoint = scene.Make<SavePoint>();
            var onConfirmNewArea = new UnityEvent<string>();
            // The save point's OnFastTravel receives the chosen address.
            onConfirmNewArea.AddListener(savePoint.OnFastTravel);
            StartAtASavePoint(scene, onConfirmNewArea);
            // The interactable gets a trigger collider and the body enters it, so Player/Interact
            // opens fast travel and turns input off.
            EngineLoop.DeliverTrigger(savePoint.Get<Interactable>("interactable").gameObject.AddComponent<BoxCollider2D>(), body);
            UIScene.Tap("Player/Interact");
            Assert.False(PlayerReference.InputActive);

            EngineLoop.Step(0.02f);
            // Moving right from Low at (1, -1) picks Side at (2, -1).
            UIScene.Move(Vector2.right);
            EngineLoop.Step(0.02f);
            UIScene.Tap("UI/Submit");

            Assert.True(StepUntil(() => LevelManager.CurrentRoomInfo.Address == "Rooms/Side"));
            // GameObject.Find only finds active objects, so this is the loaded room's Rest, not a
            // prefab's.
            Assert.Equal(GameObject.Find("Rest").transform.position, body.transform.position);
            Assert.True(PlayerReference.InputActive);
        }

        [Fact]
        public void UpOnTheFastTravelScreenPicksThePointAboveNotTheOneBesideOnTheSameRow()
        {
            using var scene = new UIScene();
            string chosen = null;
            var onConfirmNewArea = new UnityEvent<string>();
            onConfirmNewArea.AddListener(address => chosen = address);
            StartAtASavePoint(scene, onConfirmNewArea);

            EngineLoop.Step(0.02f);
            // From Low at (1, -1), up must pick High at (1, 1), even though Side at (2, -1) is
            // nearer on the same row.
            UIScene.Move(Vector2.up);
            EngineLoop.Step(0.02f);
            UIScene.Tap("UI/Submit");

            Assert.Equal("Rooms/High", chosen);
        }
    }
}
