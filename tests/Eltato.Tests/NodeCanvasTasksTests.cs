using Eltato.ApplicationManager;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Level;
using Eltato.NodeCanvas.GameController;
using Eltato.NodeCanvas.Interaction;
using Eltato.NodeCanvas.SceneObjects;
using Eltato.NodeCanvas.UI;
using Eltato.SceneObjects;
using Eltato.Shared.Enums;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The game-controller, scene-object and UI graph tasks of 012, 017 and 018.
    /// </summary>
    public class NodeCanvasTasksTests : EngineTest
    {
        [Fact]
        public void PreviousRoomCheckComparesTheWholeAddress()
        {
            LevelManager.PreviousRoomInfo.UpdateInfo("Cave01", GameArea.Cave, "Rooms/Cave01", new SlotIndex());
            var check = new CheckPreviousRoom { roomAddress = "Rooms/Cave01" };

            Assert.True(check.Check(null, null));
            check.roomAddress = "Rooms/cave01";
            Assert.False(check.Check(null, null));
        }

        [Fact]
        public void LoadSceneAsksTheGameManagerForTheScene()
        {
            new GameObject("Manager").AddComponent<GameManager>();

            new LoadScene { areaName = GameScene.Gameplay }.Execute(null, null);
            EngineLoop.Step(0.02f);

            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SceneObjectInitsTakeTheirSettings()
        {
            var hitBox = new GameObject("Gas").AddComponent<HitBox>();
            var gas = new GasInit { hitBox = hitBox };
            var trolley = new TrolleyInit();
            var chestData = ScriptableObject.CreateInstance<ChestData>().Set("dropValueData", new DropValueData());
            var chest = new GameObject("Chest").AddComponent<Chest>().Set("chestData", chestData);
            var chestDrop = new GetChestDrop();

            gas.Execute(null, null);
            trolley.Execute(null, null);
            chestDrop.Execute(chest, null);

            var settings = GameSettings.SceneObjects;
            Assert.Equal(settings.GasWaitDuration - new Vector2(0.5f, 0.5f), gas.gasWaitDuration.value);
            Assert.Equal(settings.GasDuration - new Vector2(0.5f, 0.5f), gas.gasDuration.value);
            Assert.Same(settings.TrolleyDamage, trolley.trolleyDamage.value);
            Assert.Same(chestData.DropValueData, chestDrop.outDrop.value);
        }

        [Fact]
        public void SetLocalizedTermHandsTheTermToTheLocalizeComponent()
        {
            var localize = new GameObject("Text").AddComponent<Localize>();
            var task = new SetLocalizedTerm();
            task.text.localizedString = new LocalizedString("Dialogue/Hello");

            task.Execute(localize, null);

            Assert.Equal("Dialogue/Hello", localize.Term);
        }
    }
}
