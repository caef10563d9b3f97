using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Level;
using Eltato.Level.Map;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.Shared;
using Eltato.Shared.Enums;
using Eltato.UI.Gameplay;
using UnityEngine;

namespace Eltato.Gameplay
{
    /// <summary>
    /// The gameplay scene's controller. On the scene's start it sets up the map from the current
    /// slot's data (its textures before any map drawer wakes) and the level, and loads the saved
    /// room, or the map's start room in a new game. It hands out the scene's shared references and
    /// its HUD notifications, and counts the time played in each game area until it is written
    /// into the slot's data with the room, the area and the map explored.
    /// </summary>
    public class GameplayController : Singleton<GameplayController>
    {
        [SerializeField] private GameplayReferences gameplayReferences = new GameplayReferences();
        [SerializeField] private Notifications notifications;
        [SerializeField] private RoomLoader roomLoader;
        [SerializeField] private Transform playerBody;

        /// <summary>
        /// The time played in each area since the slot's data was last written.
        /// </summary>
        private readonly Dictionary<GameArea, float> timePerArea = new Dictionary<GameArea, float>();

        public static GameplayReferences GameplayReferences => Instance.gameplayReferences;
        public static Notifications Notifications => Instance.notifications;

        protected override void Awake()
        {
            base.Awake();
            if (Instance != this)
                return;

            var slotData = PersistenceManager.Load<GameSlotData>() ?? new GameSlotData();
            var mapData = GameSettings.Map.MapData;

            MapManager.SetMapSettings(GameSettings.Map, slotData.discoveredSlots);
            MapDrawer.CreateTextures();
            LevelManager.Initialize(mapData, roomLoader, playerBody);
            LevelManager.OnLoadFinished += UpdateConfiner;
            // Resting at a save point writes the slot's data, which the save screen then saves.
            SavePoint.OnRestSave += OnGameSlotData;

            if (string.IsNullOrEmpty(slotData.roomAddress))
                LevelManager.LoadRoomAsync(mapData.StartRoom);
            else
                LevelManager.LoadRoomAsyncAtSpecialPoint(slotData.roomAddress, ReferenceType.SavePoint);
        }

        private void OnDestroy()
        {
            MapManager.Dispose();
            LevelManager.OnLoadFinished -= UpdateConfiner;
            SavePoint.OnRestSave -= OnGameSlotData;
        }

        /// <summary>
        /// The camera is kept inside the bounds of the room just loaded.
        /// </summary>
        private static void UpdateConfiner(Room room, DoorDirection doorDirection) => PlayerReference.UpdateConfiner(room.SceneBounds);

        private void Update()
        {
            // Scaled time, so pauses and room loads (time scale 0) are not counted.
            var area = LevelManager.CurrentRoomInfo.GameArea;
            timePerArea.TryGetValue(area, out var time);
            timePerArea[area] = time + Time.deltaTime;
        }

        /// <summary>
        /// Writes into the slot's GameSlotData the current room and area, the map explored, the time
        /// played in each area and in all since the last call, and the player's status, inventory and
        /// looks.
        /// </summary>
        public void OnGameSlotData()
        {
            var slotData = PersistenceManager.Load(nameof(GameSlotData), new GameSlotData());

            foreach (var (area, time) in timePerArea)
            {
                slotData.timePerArea[area] += time;
            }
            slotData.timePlayed += timePerArea.Values.Sum();
            timePerArea.Clear();

            slotData.lastTimePlayed = DateTime.Now;
            slotData.roomAddress = LevelManager.CurrentRoomInfo.Address;
            slotData.gameArea = LevelManager.CurrentRoomInfo.GameArea;
            slotData.explorationRate = MapManager.GetExplorationRate();
            slotData.discoveredSlots = MapManager.DiscoveredSlots;
            slotData.playerStatus = PlayerReference.Attributes.ConvertToSerializedData();
            slotData.playerInventory = PlayerReference.Inventory.GetInventory();
            slotData.playerCharacteristic = PlayerReference.PlayerCharacteristic;

            PersistenceManager.Save(nameof(GameSlotData), slotData);
        }
    }
}
