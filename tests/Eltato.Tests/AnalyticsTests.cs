using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Analytics;
using Eltato.ApplicationManager;
using Eltato.Gameplay;
using Eltato.Level;
using Eltato.NodeCanvas.GameController;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shared.Enums;
using Unity.Services.Analytics;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// What the game reports to the analytics service: the analytics manager starts as the engine
    /// starts it, once, and a new game's player is in place for the events that describe it.
    /// </summary>
    public class AnalyticsTests : EngineTest
    {
        static AnalyticsTests()
        {
            EngineLoop.RunInitializeOnLoadMethods(typeof(AnalyticsManager).Assembly);
        }

        public AnalyticsTests()
        {
            PersistenceManager.NewSlot();
            SetNewGamePlayer();
        }

        /// <summary>
        /// A new game's attributes and inventory, as the events that describe the player read them
        /// (leaving gameplay in any later test sends one).
        /// </summary>
        internal static void SetNewGamePlayer()
        {
            var inventory = new InventoryController();
            inventory.SetInventory(GameSettings.Player.DefaultInventory);
            PlayerReference.SetReferences(null, new PlayerStatusData(), null, inventory);
        }

        private static IDictionary<string, object> LastEvent(string name)
        {
            var (eventName, parameters) = AnalyticsService.Instance.CustomEvents.Last();
            Assert.Equal(name, eventName);
            return parameters;
        }

        [Fact]
        public void LeavingGameplaySendsTheTimeSpentInIt()
        {
            LevelManager.CurrentRoomInfo.UpdateInfo("Forest01", GameArea.Forest, "Rooms/Forest01", new SlotIndex());
            GameManager.RequestLoadScene(GameScene.MainMenu);
            EngineLoop.Step(0.5f);

            GameManager.RequestLoadScene(GameScene.Gameplay);
            EngineLoop.Run(60f, 0.5f);
            GameManager.RequestLoadScene(GameScene.MainMenu);
            EngineLoop.Step(0.5f);

            var parameters = LastEvent("exitGameplay");
            Assert.Equal(60f, (float)parameters["gameplayDuration"]);
            Assert.Equal("Forest01", parameters["lastRoom"]);
            Assert.Equal(PlayerReference.Inventory.Gold, parameters["playerGold"]);
        }

        [Fact]
        public void GameEndingSendsTheAverageTimePlayedPerArea()
        {
            LevelManager.CurrentRoomInfo.UpdateInfo("Cave01", GameArea.Cave, "Rooms/Cave01", new SlotIndex());
            new GameObject("Gameplay").AddComponent<GameplayController>();
            EngineLoop.Run(8f, 0.5f);

            new GameEnding { endingType = GameEnding.EndingType.FreeEloria }.Execute(null, null);

            Assert.Equal(8f, PersistenceManager.Load<GameSlotData>().timePerArea[GameArea.Cave]);
            var parameters = LastEvent("gameEnding");
            Assert.Equal("FreeEloria", parameters["endingType"]);
            Assert.Equal(8f / Enum.GetValues<GameArea>().Length, (float)parameters["averageTimePerArea"]);
        }
    }
}
