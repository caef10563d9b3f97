/*
 * Drives the in-game screens through a UIScene, using simulated taps, moves and engine steps. They
 * act on a player set up in the constructor: a level-1 attribute set and an inventory holding the
 * default items, both registered with PlayerReference. Each test makes the screens it needs with
 * scene.Make or scene.Fill and acts on them as the player would. It then checks text, active
 * objects, the selected control, time scale, the last sound played and the inventory. Dispose
 * tears down the scene and puts time scale back before the save folder is deleted.
 */
using System;
using System.Collections.Generic;
using Eltato.Achievements;
using Eltato.AssetManagement;
using Eltato.Data;
using Eltato.Player.References;
using Eltato.Shared;
using Eltato.UI;
using Eltato.UI.Gameplay;
using Eltato.UIElements;
using Eltato.ApplicationManager;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The in-game screens (Eltato.UI.Gameplay) on a new game's player: level 1 and the default inventory (a sword
    /// and a stack of potions).
    /// </summary>
    public class GameplayScreensTests : SaveFolderTest
    {
        private readonly UIScene scene;
        /// <summary>
        /// The field is typed as PlayerAttributes but built as PlayerStatusData. The tests change
        /// it directly, and the screens see it through PlayerReference.
        /// </summary>
        private readonly PlayerAttributes attributes = new PlayerStatusData();
        private readonly InventoryController inventory;

        public GameplayScreensTests()
        {
            // PlayerReference is static, so it is cleared before this test's references are set at
            // the end of the constructor.
            PlayerReference.Reset();
            scene = new UIScene();
            // The next level's XP is set before any test adds XP with AddXP.
            attributes.CalculateNextLevelXP();
            // The gold achievement's goal of 100000 is far above the most gold these tests add,
            // which is 150.
            var highGold = ScriptableObject.CreateInstance<IntAchievementData>().Set("goal", 100000);
            inventory = new InventoryController().Set("highGoldIntAchievement", highGold);
            inventory.SetInventory(GameSettings.Player.DefaultInventory);
            // Only the attributes and the inventory are registered; the other two references are
            // null.
            PlayerReference.SetReferences(null, attributes, null, inventory);
        }

        public override void Dispose()
        {
            scene.Dispose();
            // Pause and game over set the static Time.timeScale to 0, so it is put back to 1
            // before the next test.
            Time.timeScale = 1f;
            base.Dispose();
        }

        [Fact]
        public void PauseStopsTimeAndBlocksThePlayerUntilPressedAgain()
        {
            var menu = scene.Make<PauseMenu>();
            var mainScreen = menu.Get<GameObject>("mainScreen");
            // The main screen is turned off first, so the check after the tap shows that pausing
            // turned it on.
            mainScreen.SetActive(false);
            // Reads the paused flag of the FMOD SFX bus. Pausing must set it and resuming must
            // clear it.
            bool SoundsPaused() { RuntimeManager.GetBus("bus:/SFX").getPaused(out bool paused); return paused; }

            UIScene.Tap("UI/Pause");
            // The first tap is checked after one 0.02 s step, while the second tap is checked with
            // no step.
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

            // Worked timing: 10 gold, then 5 more 2 s later, shows as +15. The box is still up 2.9
            // s after the second pickup and gone by 3.1 s. That means the hide timer restarted at
            // the second pickup.
            PlayerReference.InvokeAddGold(10);
            EngineLoop.Run(2f);
            PlayerReference.InvokeAddGold(5);
            Assert.Equal("+15", notifications.Get<TextMeshProUGUI>("goldValue").text);
            EngineLoop.Run(2.9f);
            Assert.True(goldBox.activeSelf);
            EngineLoop.Run(0.2f);
            Assert.False(goldBox.activeSelf);

            // Once the box has hidden, the sum starts again: the next pickup shows +1, not +16.
            PlayerReference.InvokeAddGold(1);
            Assert.Equal("+1", notifications.Get<TextMeshProUGUI>("goldValue").text);
        }

        [Fact]
        public void GameOverStopsTimeAndItsLoadScreenReturnsToTheDeathScreen()
        {
            // The UIManager is given a SaveUI with one save button. The test later closes that
            // SaveUI to get back to the death screen.
            var saveUI = scene.Make<SaveUI>(("saveButtons", new[] { scene.Make<SaveButton>() }));
            scene.Make<UIManager>(("saveUI", saveUI));
            var gameOver = scene.Make<GameOver>();
            var deathScreen = gameOver.Get<GameObject>("deathScreen");
            deathScreen.SetActive(false);

            // The game over is raised through the screen's own onGameOver event.
            gameOver.Get<GameEvent>("onGameOver").Invoke();
            Assert.Equal(0f, Time.timeScale);
            Assert.False(PlayerReference.InputActive);
            Assert.True(deathScreen.activeSelf);
            Assert.Same(gameOver.Get<Button>("firstBtn").gameObject, UIScene.Selected);

            // Opening the load screen hides the death screen. Closing the save UI shows it again,
            // this time with the load button selected rather than the first button.
            gameOver.OnLoadGame();
            Assert.False(deathScreen.activeSelf);
            saveUI.CloseSaveUI();
            Assert.True(deathScreen.activeSelf);
            Assert.Same(gameOver.Get<Button>("loadGameBtn").gameObject, UIScene.Selected);
        }

        [Fact]
        public void HudBarsFollowThePointsAndTheScreenTurnsRedOnLowHealthButNotAtDeath()
        {
            // PlayerUI is filled rather than made, so its Init, Update and Destroy are called by
            // hand. Init is given two empty actions.
            var hud = scene.Fill(new PlayerUI());
            hud.Init(() => { }, () => { });
            var spBar = hud.Get<Slider>("spBar");

            // The XP and the Vitality point change the points. The bars are checked after the
            // update event against the attributes' own percentages.
            attributes.AddXP(1000);
            attributes.AddAttribute(BaseAttribute.Vitality);
            PlayerReference.InvokeUpdateAttributes();
            Assert.Equal(attributes.HPPercentage, hud.Get<Slider>("hpBar").value);
            Assert.Equal(attributes.MPPercentage, hud.Get<Slider>("mpBar").value);
            // A low fraction such as 0.2 turns the red screen on, but 0 turns it off, so the red
            // screen does not show at death.
            hud.UpdateHP(0.2f);
            Assert.True(hud.Get<GameObject>("redScreen").activeSelf);
            hud.UpdateHP(0f);
            Assert.False(hud.Get<GameObject>("redScreen").activeSelf);

            // Worked count: after SP drops to 0.5 and returns to a full 1, the bar stays visible
            // through 99 Update calls and hides on the 100th.
            hud.UpdateSP(0.5f);
            hud.UpdateSP(1f);
            for (int step = 0; step < 99; step++) hud.Update();
            Assert.True(spBar.gameObject.activeSelf);
            hud.Update();
            Assert.False(spBar.gameObject.activeSelf);
            hud.Destroy();
        }

        [Fact]
        public void HoldingSubmitOnAnAttributeSpendsTheLastPointAndStopsTheMandala()
        {
            // 150 XP gives the single point that the hold spends; the check below expects 0 points
            // left.
            attributes.AddXP(150);
            int vitality = attributes.VitalityTotalPoints;
            var button = scene.Make<AttributeButton>();
            var screen = scene.Make<CharacterScreen>(("attributeButtons", new Dictionary<BaseAttribute, AttributeButton> { [BaseAttribute.Vitality] = button }));

            // Selecting the button and holding Submit starts the Increasing fill. OnFillEnd is
            // then called while Submit is still held, and it spends the point before the release.
            button.OnSelect();
            InputSystem.FindAction("UI/Submit").Press();
            Assert.Equal("Increasing", button.Get<Animator>("fillAnimator").CurrentState);
            button.OnFillEnd();
            InputSystem.FindAction("UI/Submit").Release();

            Assert.Equal((0, vitality + 1), (attributes.AttributePoints, attributes.VitalityTotalPoints));
            Assert.Equal("0", screen.Get<TextMeshProUGUI>("attributePoints").text);
            Assert.Equal("Normal", button.Get<Animator>("fillAnimator").CurrentState);
            // The mandala animator's speed is 0 once no points are left.
            Assert.Equal(0f, screen.Get<Animator>("insideMandalaAnimator").speed);
        }

        [Fact]
        public void ChoosingAnotherWeaponFromTheWeaponSlotsListEquipsIt()
        {
            // With the staff added, the weapon list holds two rows: the default sword and the
            // staff.
            var staff = AssetManager.LoadAssetSync<WeaponItemData>("Items/MageStaff");
            inventory.AddItem(staff);
            var weaponSlot = scene.Make<EquipmentSlot>();
            var slots = new Dictionary<SlotType, EquipmentSlot> { [SlotType.Weapon] = weaponSlot, [SlotType.Shield] = scene.Make<EquipmentSlot>() };
            var screen = scene.Make<EquipmentScreen>(("slots", slots));
            Assert.Equal("Sword", weaponSlot.EquipmentItem.name);

            // Submitting on the weapon slot fills the autoScroll list with the weapons the player
            // owns.
            weaponSlot.OnSubmit();
            var rows = screen.Get<AutoScroll>("autoScroll").Content.GetComponentsInChildren<ListEquipmentItem>();
            Assert.Equal(2, rows.Length);
            // Rows are found by item, not by position, so the list's order does not matter here.
            var staffRow = Array.Find(rows, row => row.Item == staff);
            staffRow.OnSelect();
            staffRow.OnSubmit();

            Assert.Same(staff, inventory.GetEquippedItem(SlotType.Weapon));
            Assert.Same(staff, weaponSlot.EquipmentItem);
            // After equipping, the selection returns to the slot's own button.
            Assert.Same(weaponSlot.Get<Button>("button").gameObject, UIScene.Selected);
        }

        /// <summary>
        /// Returns the path of the last sound instance started through RuntimeManager. The shop and
        /// blacksmith tests read it after each submit.
        /// </summary>
        private static string LastSound() => RuntimeManager.Instances[RuntimeManager.Instances.Count - 1].Path;

        [Fact]
        public void TheShopRefusesAnItemThePlayerCannotPayAndSellsItOnceTheGoldIsThere()
        {
            var lantern = AssetManager.LoadAssetSync<RelicItemData>("Items/Lantern");
            inventory.AddGold(50);
            scene.Make<ShopScreen>();
            // The shop is run for 0.6 s before its rows are read through the parent of the
            // selected control.
            EngineLoop.Run(0.6f);
            var rows = UIScene.Selected.transform.parent.GetComponentsInChildren<ListShopItem>();
            var lanternRow = Array.Find(rows, row => row.Item.item == lantern);

            // Worked numbers: with 50 gold the lantern is refused and no gold is taken. With 150
            // gold it is bought and 50 is left, so the lantern costs 100.
            lanternRow.OnSubmit();
            Assert.Equal("purchaseNotAllowed", LastSound());
            Assert.Equal(50, inventory.Gold);
            inventory.AddGold(100);
            lanternRow.OnSubmit();

            Assert.Equal("confirmedPurchase", LastSound());
            Assert.Equal(50, inventory.Gold);
            Assert.True(inventory.GetAllSingleItem().ContainsItem(lantern));
            // The bought row is hidden, and the selection moves on to the potion row.
            Assert.False(lanternRow.gameObject.activeSelf);
            Assert.Equal("Items/Potion", UIScene.Selected.GetComponent<ListShopItem>().Item.item.ItemName.mTerm);
        }

        [Fact]
        public void AlchemyCraftsTheChosenNumberOfPotionsFromTheHerbs()
        {
            var herb = AssetManager.LoadAssetSync<CraftItemData>("Items/Herb");
            var potion = AssetManager.LoadAssetSync<PotionItemData>("Items/Potion");
            // The player starts with 5 herbs and the default potions less 3.
            inventory.AddItem(herb, 5);
            inventory.RemoveItem(potion, 3);
            scene.Make<GameManager>();
            var alchemy = scene.Make<AlchemyScreen>();
            var total = alchemy.Get<NavigatorInt>("totalNavigator");
            // The navigator's submit is wired to the alchemy screen by hand here; SubmitSelected
            // below fires it.
            total.Get<UnityEvent<int>>("onSubmit").AddListener(alchemy.OnNavigatorSubmit);

            // The recipe row hands the selection to the total navigator. Two moves right raise the
            // chosen total, and the submit crafts that many potions, leaving 1 herb and 4 potions.
            UIScene.Selected.GetComponent<ListRecipeItem>().OnSubmit();
            Assert.Same(total.gameObject, UIScene.Selected);
            UIScene.MoveSelected(MoveDirection.Right);
            UIScene.MoveSelected(MoveDirection.Right);
            UIScene.SubmitSelected();

            Assert.Equal((1, 4), (inventory.GetQuantityOfItem(herb), inventory.GetQuantityOfItem(potion)));
            Assert.True(alchemy.Get<GameObject>("successPanel").activeSelf);
        }

        [Fact]
        public void TheBlacksmithRaisesTheRankOnceTheOreIsThereAndConfirmed()
        {
            var ore = AssetManager.LoadAssetSync<CraftItemData>("Items/Ore");
            var sword = inventory.GetEquippedItem(SlotType.Weapon);
            scene.Make<GameManager>();
            var popup = scene.Make<UIManager>().Get<Popup>("bigPopup");
            scene.Make<BlacksmithScreen>();
            var swordRow = UIScene.Selected.GetComponent<ListEquipmentItem>();

            // With no ore, the submit only plays upgradeNotAllowed. With one ore it opens the big
            // popup, whose confirm button is selected after one step.
            swordRow.OnSubmit();
            Assert.Equal("upgradeNotAllowed", LastSound());
            inventory.AddItem(ore, 1);
            swordRow.OnSubmit();
            EngineLoop.Step(0.02f);
            Assert.Same(popup.Get<Button>("confirmButton").gameObject, UIScene.Selected);
            UIScene.SubmitSelected();

            // Confirming raises the sword to rank 2 and uses up the single ore.
            Assert.Equal((2, 0), (inventory.GetEquipmentRank(sword), inventory.GetQuantityOfItem(ore)));
        }

        [Fact]
        public void SubmitCompletesTheSentenceBeingTypedAndTheNextSubmitEndsIt()
        {
            var dialogue = scene.Make<DialogueManager>();
            var sentence = dialogue.Get<TextMeshProUGUI>("sentenceBox");
            int ended = 0;
            Action onEnd = () => ended++;
            // OnSentenceEnd is static, so the handler is removed again before the last check.
            DialogueManager.OnSentenceEnd += onEnd;

            // Worked timing: 0.1 s of typing shows "Hi,". The first Submit fills in the rest
            // without ending the sentence. Only the second Submit raises OnSentenceEnd, once.
            dialogue.NextSentence("Ana", "Hi, yo.");
            EngineLoop.Run(0.1f);
            Assert.Equal("Hi,", sentence.text);
            UIScene.Tap("UI/Submit");
            EngineLoop.Run(0.2f);
            Assert.Equal(("Hi, yo.", 0), (sentence.text, ended));
            UIScene.Tap("UI/Submit");
            EngineLoop.Step(0.02f);
            DialogueManager.OnSentenceEnd -= onEnd;

            Assert.Equal(1, ended);
        }
    }
}
