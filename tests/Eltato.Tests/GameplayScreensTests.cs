using System;
using System.Collections.Generic;
using System.IO;
using Eltato.Achievements;
using Eltato.AssetManagement;
using Eltato.Data;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shared;
using Eltato.UI;
using Eltato.UI.Gameplay;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The in-game screens of 032 on a new game's player: level 1 and the default inventory (a sword
    /// and a stack of potions).
    /// </summary>
    public class GameplayScreensTests : EngineTest, IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "EltatoTests-" + Guid.NewGuid());
        private readonly UIScene scene;
        private readonly PlayerAttributes attributes = new PlayerStatusData();
        private readonly InventoryController inventory;

        public GameplayScreensTests()
        {
            Directory.CreateDirectory(folder);
            Application.persistentDataPath = folder;
            PersistenceManager.NewSlot();
            PlayerReference.Reset();
            scene = new UIScene();
            attributes.CalculateNextLevelXP();
            var highGold = ScriptableObject.CreateInstance<IntAchievementData>().Set("goal", 100000);
            inventory = new InventoryController().Set("highGoldIntAchievement", highGold);
            inventory.SetInventory(GameSettings.Player.DefaultInventory);
            PlayerReference.SetReferences(null, attributes, null, inventory);
        }

        public void Dispose()
        {
            scene.Dispose();
            Time.timeScale = 1f;
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PauseStopsTimeAndBlocksThePlayerUntilPressedAgain()
        {
            var menu = scene.Make<PauseMenu>();
            var mainScreen = menu.Get<GameObject>("mainScreen");
            mainScreen.SetActive(false);
            bool SoundsPaused() { RuntimeManager.GetBus("bus:/SFX").getPaused(out bool paused); return paused; }

            UIScene.Tap("UI/Pause");
            EngineLoop.Step(0.02f);
            Assert.True(mainScreen.activeSelf && SoundsPaused());
            Assert.Equal(0f, Time.timeScale);
            Assert.False(PlayerReference.InputActive);
            Assert.Same(menu.Get<Button>("resumeBtn").gameObject, UIScene.Selected);

            UIScene.Tap("UI/Pause");
            Assert.False(mainScreen.activeSelf || SoundsPaused());
            Assert.Equal(1f, Time.timeScale);
            Assert.True(PlayerReference.InputActive);
        }

        [Fact]
        public void GoldPickedUpInARowShowsAsOneSumThatHidesAfterTheNotificationTime()
        {
            var notifications = scene.Make<Notifications>();
            var goldBox = notifications.Get<GameObject>("goldBox");

            PlayerReference.InvokeAddGold(10);
            EngineLoop.Run(2f);
            PlayerReference.InvokeAddGold(5);
            Assert.Equal("+15", notifications.Get<TextMeshProUGUI>("goldValue").text);
            EngineLoop.Run(2.9f);
            Assert.True(goldBox.activeSelf);
            EngineLoop.Run(0.2f);
            Assert.False(goldBox.activeSelf);

            PlayerReference.InvokeAddGold(1);
            Assert.Equal("+1", notifications.Get<TextMeshProUGUI>("goldValue").text);
        }

        [Fact]
        public void GameOverStopsTimeAndItsLoadScreenReturnsToTheDeathScreen()
        {
            var saveUI = scene.Make<SaveUI>(("saveButtons", new[] { scene.Make<SaveButton>() }));
            scene.Make<UIManager>(("saveUI", saveUI));
            var gameOver = scene.Make<GameOver>();
            var deathScreen = gameOver.Get<GameObject>("deathScreen");
            deathScreen.SetActive(false);

            gameOver.Get<GameEvent>("onGameOver").Invoke();
            Assert.Equal(0f, Time.timeScale);
            Assert.False(PlayerReference.InputActive);
            Assert.True(deathScreen.activeSelf);
            Assert.Same(gameOver.Get<Button>("firstBtn").gameObject, UIScene.Selected);

            gameOver.OnLoadGame();
            Assert.False(deathScreen.activeSelf);
            saveUI.CloseSaveUI();
            Assert.True(deathScreen.activeSelf);
            Assert.Same(gameOver.Get<Button>("loadGameBtn").gameObject, UIScene.Selected);
        }

        [Fact]
        public void HudBarsFollowThePointsAndTheScreenTurnsRedOnLowHealthButNotAtDeath()
        {
            var hud = scene.Fill(new PlayerUI());
            hud.Init(() => { }, () => { });
            var spBar = hud.Get<Slider>("spBar");

            attributes.AddXP(1000);
            attributes.AddAttribute(BaseAttribute.Vitality);
            PlayerReference.InvokeUpdateAttributes();
            Assert.Equal(attributes.HPPercentage, hud.Get<Slider>("hpBar").value);
            Assert.Equal(attributes.MPPercentage, hud.Get<Slider>("mpBar").value);
            hud.UpdateHP(0.2f);
            Assert.True(hud.Get<GameObject>("redScreen").activeSelf);
            hud.UpdateHP(0f);
            Assert.False(hud.Get<GameObject>("redScreen").activeSelf);

            hud.UpdateSP(0.5f);
            hud.UpdateSP(1f);
            for (int step = 0; step < 99; step++) hud.Update();
            Assert.True(spBar.gameObject.activeSelf);
            hud.Update();
            Assert.False(spBar.gameObject.activeSelf);
            hud.Destroy();
        }
    }
}
