using System.IO;
using System.Threading;
using Eltato.Gameplay;
using Eltato.Level;
using Eltato.Level.Map;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shared.Enums;
using UnityEngine;
using UnityEngine.AddressableAssets;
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
        private readonly MapData shippedMap = GameSettings.Map.MapData;
        private Collider2D body;

        public GameplayStartTests()
        {
            AnalyticsTests.SetNewGamePlayer();
        }

        public override void Dispose()
        {
            // A room load left running would drop the loads of the tests after this one.
            SpinWait.SpinUntil(() =>
            {
                Thread.Sleep(1);
                EngineLoop.Step(0.02f);
                return !LevelManager.IsLoading;
            }, 2000);
            GameSettings.Map.Set("mapData", shippedMap);
            base.Dispose();
        }

        /// <summary>A room prefab handed to the catalogue: one cell with one door, its spawn point a step inside.</summary>
        private static Room Room(string address, Transform prefabs, bool doorOnRight)
        {
            var root = new GameObject(Path.GetFileName(address));
            root.transform.SetParent(prefabs);
            var room = root.AddComponent<Room>().Set("roomArea", GameArea.Cave);
            room.FirstMap = new GameObject("Cell").AddComponent<MapReference>();
            room.FirstMap.transform.SetParent(room.transform);
            room.FirstMap.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            var door = new GameObject("Door").AddComponent<DoorMap>();
            door.transform.SetParent(room.FirstMap.transform);
            door.transform.position = new Vector3(doorOnRight ? 5 : -5, 0);
            door.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            var spawn = new GameObject("Spawn").transform;
            spawn.SetParent(door.transform);
            spawn.localPosition = new Vector3(doorOnRight ? -1 : 1, 0);
            door.Set("spawnPoint", spawn);
            if (doorOnRight) room.FirstMap.Right = door;
            else room.FirstMap.Left = door;
            Addressables.RegisterAsset(address, room.gameObject);
            return room;
        }

        /// <summary>Makes the scene, the map from its rooms, and starts it.</summary>
        private GameplayController StartScene()
        {
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            var map = ScriptableObject.CreateInstance<MapData>();
            map.SetSize(Vector2Int.one);
            map.StartRoom = "Rooms/A";
            map[new SlotIndex(-1, 1)] = new MapSlot(Room("Rooms/A", prefabs.transform, true), new SlotIndex(-1, 1), "Rooms/A", "A");
            map[new SlotIndex(1, 1)] = new MapSlot(Room("Rooms/B", prefabs.transform, false), new SlotIndex(1, 1), "Rooms/B", "B");
            map[new SlotIndex(-1, -1)] = new MapSlot(new SlotIndex(-1, -1));
            map[new SlotIndex(1, -1)] = new MapSlot(new SlotIndex(1, -1));
            GameSettings.Map.Set("mapData", map);

            body = new GameObject("Player").AddComponent<BoxCollider2D>();
            var loader = new GameObject("RoomLoader").AddComponent<RoomLoader>().Set("fadeAnimator", new GameObject("Fade").AddComponent<Animator>());
            var scene = new GameObject("Gameplay");
            scene.SetActive(false);
            var controller = scene.AddComponent<GameplayController>().Set("roomLoader", loader).Set("playerBody", body.transform);
            scene.SetActive(true);
            return controller;
        }

        [Fact]
        public void ANewGameStartsInTheStartRoomWithTheBodyAtItsDoorsSpawnPoint()
        {
            StartScene();

            Assert.Equal(("Rooms/A", new SlotIndex(-1, 1)), (LevelManager.CurrentRoomInfo.Address, LevelManager.CurrentRoomInfo.Index));
            var spawn = UnityEngine.Object.FindObjectOfType<DoorMap>().SpawnPoint;
            Assert.Equal(spawn.position, body.transform.position);
            Assert.Equal(0f, MapManager.GetExplorationRate());
        }

        [Fact]
        public void AfterADoorTheSlotHoldsTheNewRoomAndTheCellsFoundAndTheSavedSlotStartsThere()
        {
            var controller = StartScene();
            EngineLoop.Step(0.02f);

            EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<MapReference>().GetComponent<Collider2D>(), body);
            EngineLoop.DeliverTrigger(UnityEngine.Object.FindObjectOfType<DoorMap>().GetComponent<Collider2D>(), body);
            // The old room is released about a fixed step of real time before the new one is placed.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                Thread.Sleep(1);
                EngineLoop.Step(0.02f);
                return LevelManager.CurrentRoomInfo.Address == "Rooms/B";
            }, 2000));
            controller.OnGameSlotData();

            var slotData = PersistenceManager.Load<GameSlotData>();
            Assert.Equal("Rooms/B", slotData.roomAddress);
            Assert.Equal(new[] { new Vector2(-1, 1), new Vector2(1, 1) }, slotData.discoveredSlots);
            Assert.Equal(100f, slotData.explorationRate);
            Assert.Equal(PlayerReference.Inventory.Gold, slotData.playerInventory.Gold);
            PersistenceManager.SaveSlotAsync(0).AsTask().Wait();

            EngineLoop.Reset();
            PersistenceManager.NewSlot();
            PersistenceManager.LoadSlotAsync(0).AsTask().Wait();
            StartScene();

            Assert.Equal("Rooms/B", LevelManager.CurrentRoomInfo.Address);
            Assert.True(MapManager.HasBeenDiscovered(new SlotIndex(1, 1)));
        }
    }
}
