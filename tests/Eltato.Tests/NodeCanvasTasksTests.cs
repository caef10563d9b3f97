/*
 * Runs NodeCanvas graph tasks and conditions outside any graph and checks what they leave behind.
 * Each test builds only the objects a task reads (map slots, levers, ScriptableObjects, a scene
 * made in code), then calls Execute or Check with a null agent or a component as agent and null as
 * blackboard. Results are read back from the shared managers: LevelManager room info,
 * PersistenceManager keys, the achievements recorded in SteamUserStats, the active scene, and the
 * dialogue and popup UI. One test swaps a shared settings table and puts it back in a finally
 * block so later tests see the original.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.Achievements;
using Eltato.ApplicationManager;
using Eltato.AssetManagement;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Level;
using Eltato.NodeCanvas.GameController;
using Eltato.NodeCanvas.Interaction;
using Eltato.NodeCanvas.Persistence;
using Eltato.NodeCanvas.SceneObjects;
using Eltato.NodeCanvas.UI;
using Eltato.Persistence;
using Eltato.Persistence.QuestSystem;
using Eltato.Player.References;
using Eltato.SceneObjects;
using Eltato.Shared.Enums;
using Eltato.UI;
using I2.Loc;
using NodeCanvas.Framework;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The game-controller, persistence, scene-object and UI graph tasks.
    /// </summary>
    public class NodeCanvasTasksTests : EngineTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts on an empty save slot
        /// and no saved key from an earlier test can be read back.
        /// </summary>
        public NodeCanvasTasksTests()
        {
            PersistenceManager.NewSlot();
        }

        /// <summary>
        /// The room lookup works on map slot indices rather than list positions, and the index
        /// ranges have no zero on either axis.
        /// </summary>
        [Fact]
        public void LoadRoomLoadsTheRoomAtTheOffsetFromTheCurrentOneSkippingIndexZero()
        {
            var map = ScriptableObject.CreateInstance<MapData>();
            map.SetSize(new Vector2Int(2, 2));
            // Every index from -2 to 2 on both axes gets a plain slot except zero, which the grid
            // never holds. West and East are then overwritten as the only two room slots.
            foreach (int x in new[] { -2, -1, 1, 2 })
                foreach (int y in new[] { -2, -1, 1, 2 })
                    map[new SlotIndex(x, y)] = new MapSlot(new SlotIndex(x, y));
            var west = new SlotIndex(-1, 1);
            map[west] = new MapSlot(west) { SlotType = Level.SlotType.Room, RoomIndex = west, Address = "Rooms/West" };
            var east = new SlotIndex(1, 1);
            map[east] = new MapSlot(east) { SlotType = Level.SlotType.Room, RoomIndex = east, Address = "Rooms/East" };
            var prefab = new GameObject("West");
            prefab.SetActive(false);
            var cell = new GameObject("Cell").AddComponent<MapReference>();
            cell.transform.SetParent(prefab.transform);
            prefab.AddComponent<Room>().FirstMap = cell;
            // Only West is registered under its address, so the load can succeed only if the task
            // picks the slot at the offset and loads that slot's address.
            Addressables.RegisterAsset("Rooms/West", prefab);
            // The RoomLoader's private fade Animator is filled in through Set, and the loader then
            // goes to LevelManager together with the map and a body transform.
            var loader = new GameObject("Loader").AddComponent<RoomLoader>().Set("fadeAnimator", new GameObject("Fade").AddComponent<Animator>());
            LevelManager.Initialize(map, loader, new GameObject("Body").transform);
            // East becomes the current room, so the offset is measured from index (1, 1).
            LevelManager.CurrentRoomInfo.UpdateInfo("East", GameArea.Cave, "Rooms/East", east);
            // The body stands in the East room's own cell, as its cell's trigger would set.
            LevelPositionController.SetLocalOffset(Vector2.zero);
            // From East (1, 1) an offset of (-1, 0) moves x from 1 to -1 because zero is skipped,
            // and y stays 1. That gives West's index (-1, 1).
            var task = new LoadRoom { roomInfoType = LoadRoom.RoomInfoType.IndexOffset, offset = new Vector2Int(-1, 0) };

            // The task reports Success within a single Execute and needs no engine step.
            Assert.Equal(Status.Success, task.Execute(null, null));
            var current = LevelManager.CurrentRoomInfo;
            Assert.Equal(("West", "Rooms/West", west), (current.PrefabName, current.Address, current.Index));
            // After the load, the room that was left is kept as the previous room, which is what
            // CheckPreviousRoom compares against.
            Assert.Equal("Rooms/East", LevelManager.PreviousRoomInfo.Address);
        }

        [Fact]
        public void WaitSkipPassesWhileSkipIsHeldButNotForAPressFromBeforeItWasEnabled()
        {
            // The condition listens to this action from the input system, so pressing it here is
            // the same as a player pressing skip.
            var skip = InputSystem.FindAction("UI/SkipCutscene");
            var wait = new WaitSkip();

            Assert.False(wait.Check(null, null));
            skip.Press();
            // While the action is held, Check returns true.
            Assert.True(wait.Check(null, null));
            // Once the condition is disabled, the next Check treats the press that is still held
            // as one from before it was enabled and returns false.
            wait.Disable();
            Assert.False(wait.Check(null, null));
            // The action is released so that a held skip does not carry into other tests that use
            // the same input system.
            skip.Release();
        }

        [Fact]
        public void SavePersistentStateKeepsALeverThatSavesItsStateWhereLoadStateReadsIt()
        {
            // A current room is set first, because the state key can include the room's name.
            LevelManager.CurrentRoomInfo.UpdateInfo("Cave01", GameArea.Cave, "Rooms/Cave01", new SlotIndex());
            var saved = new GameObject("Lever01").AddComponent<Lever>();
            saved.saveState = true;
            var unsaved = new GameObject("Lever02").AddComponent<Lever>();
            // Load reads a bool state for the lever's transform with false as the default. It
            // returns true only if something was saved under that lever's key.
            bool Load(Lever lever)
            {
                var load = new LoadState<bool> { defaultState = false };
                load.Execute(lever.transform, null);
                return load.currentState.value;
            }

            // Both levers run the same task. Only the lever with saveState set writes its state;
            // the other writes nothing.
            new SavePersistentState().Execute(saved.transform, null);
            new SavePersistentState().Execute(unsaved.transform, null);

            // The saved lever reads back true, while the unsaved lever falls back to the default
            // false.
            Assert.Equal((true, false), (Load(saved), Load(unsaved)));
        }

        [Fact]
        public void StateSavedUnderTheRoomAndTheObjectLoadsBackOnlyUnderTheSameKey()
        {
            var lever = new GameObject("Lever01").transform;
            LevelManager.CurrentRoomInfo.UpdateInfo("Cave01", GameArea.Cave, "Rooms/Cave01", new SlotIndex());
            int Load(bool keyWithRoom)
            {
                // keyWithRoom decides whether the room name becomes part of the key. The default
                // of -1 comes back whenever nothing is stored under the key built.
                var load = new LoadState<int> { defaultState = -1, keyWithRoom = keyWithRoom };
                load.Execute(lever, null);
                return load.currentState.value;
            }

            // SaveState with its default key settings stores 1, and the key it uses includes the
            // room, since only Load(true) finds it.
            new SaveState<int> { currentState = 1 }.Execute(lever, null);

            // With the room in the key the value is 1. Without the room the key differs, so the
            // default -1 comes back.
            Assert.Equal((1, -1), (Load(true), Load(false)));
            // When the current room changes to Cave02, the same object name gives a different
            // room-plus-object key, and the read misses.
            LevelManager.CurrentRoomInfo.UpdateInfo("Cave02", GameArea.Cave, "Rooms/Cave02", new SlotIndex());
            Assert.Equal(-1, Load(true));
        }

        [Fact]
        public void AchievementTasksReportTheTickedOneAndTheCountedOneAtItsGoal()
        {
            new GameObject("Manager").AddComponent<GameManager>();
            var tick = ScriptableObject.CreateInstance<AchievementData>().Set("steamApiName", "ACH_TICK_TASK");
            // The counter's goal is 2, so the first AddIntAchievement run stays below it and the
            // second reaches it.
            var counter = ScriptableObject.CreateInstance<IntAchievementData>().Set("steamApiName", "ACH_COUNT_TASK").Set("goal", 2);
            counter.name = "CountTask";
            var add = new AddIntAchievement { intAchievement = counter };
            // Reported counts how often a name appears in the achievements recorded so far. Taking
            // the count before the tasks run keeps reports from earlier tests out of the result.
            int Reported(string name) => SteamUserStats.Achievements.Count(a => a == name);
            int before = Reported("ACH_COUNT_TASK");

            new TickAchievement { achievement = tick }.Execute(null, null);
            add.Execute(null, null);
            // After one add the count is 1 of 2, so nothing has been reported yet.
            Assert.Equal(before, Reported("ACH_COUNT_TASK"));
            add.Execute(null, null);

            // The second add reaches the goal, and the achievement is reported exactly once.
            Assert.Equal(before + 1, Reported("ACH_COUNT_TASK"));
            // The tick achievement has no goal and is reported as soon as its task runs.
            Assert.Contains("ACH_TICK_TASK", SteamUserStats.Achievements);
        }

        [Fact]
        public void QuestTaskTicksTheCounterThatTheConditionChecks()
        {
            // With a goal of 1, a single CompleteQuest tick completes the quest that
            // CheckQuestCompleted reads.
            var quest = ScriptableObject.CreateInstance<QuestCounter>().Set("goal", 1);
            quest.name = "QuestTask";
            var completed = new CheckQuestCompleted { quest = quest };

            Assert.False(completed.Check(null, null));
            new CompleteQuest { questCounter = quest }.Execute(null, null);
            Assert.True(completed.Check(null, null));
        }
        [Fact]
        public void PreviousRoomCheckComparesTheWholeAddress()
        {
            LevelManager.PreviousRoomInfo.UpdateInfo("Cave01", GameArea.Cave, "Rooms/Cave01", new SlotIndex());
            // The check compares the whole address string, not just the room name.
            var check = new CheckPreviousRoom { roomAddress = "Rooms/Cave01" };

            Assert.True(check.Check(null, null));
            check.roomAddress = "Rooms/cave01";
            // A change of letter case alone makes the check fail, so the comparison is
            // case-sensitive.
            Assert.False(check.Check(null, null));
        }

        [Fact]
        public void LoadSceneAsksTheGameManagerForTheScene()
        {
            new GameObject("Manager").AddComponent<GameManager>();

            new LoadScene { areaName = GameScene.Gameplay }.Execute(null, null);
            // The scene change only takes effect after one engine step, so the active scene is
            // read after the step.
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
            // GetChestDrop takes the Chest as its agent and reads the drop from the chest's data.
            chestDrop.Execute(chest, null);

            var settings = GameSettings.SceneObjects;
            // Each of the two gas ranges is read from settings and moved down by half a second at
            // both ends.
            Assert.Equal(settings.GasWaitDuration - new Vector2(0.5f, 0.5f), gas.gasWaitDuration.value);
            Assert.Equal(settings.GasDuration - new Vector2(0.5f, 0.5f), gas.gasDuration.value);
            // The trolley output is the settings' own damage object rather than a copy, so the
            // check is for the same reference.
            Assert.Same(settings.TrolleyDamage, trolley.trolleyDamage.value);
            // The chest drop output is the very DropValueData instance held by the chest's data.
            Assert.Same(chestData.DropValueData, chestDrop.outDrop.value);
        }

        [Fact]
        public void SetLocalizedTermHandsTheTermToTheLocalizeComponent()
        {
            var localize = new GameObject("Text").AddComponent<Localize>();
            var task = new SetLocalizedTerm();
            task.text.localizedString = new LocalizedString("Dialogue/Hello");

            task.Execute(localize, null);

            // The task passes the LocalizedString's term unchanged to the Localize component.
            Assert.Equal("Dialogue/Hello", localize.Term);
        }

        [Fact]
        public void PotDropRollsTheTableOfItsWeightScaledByThePlayersMultipliersWithItsItemsOnlyIfThePotDropsThem()
        {
            var potion = AssetManager.LoadAssetSync<PotionItemData>("Items/Potion");
            var table = new DropChanceData().Set("goldCoinsRange", new Vector2Int(2, 2))
                .Set("itemChances", new List<ItemDropChance> { new ItemDropChance { item = potion, chance = 50f } });
            // Equipment effects raised both drop multipliers by one: twice the coins, the item always.
            AnalyticsTests.SetNewGamePlayer();
            PlayerReference.Attributes.ModifyGoldDropChanceMultiplier(1f);
            PlayerReference.Attributes.ModifyItemDropChanceMultiplier(1f);
            // The pot drop settings are reached through private fields. The heavy table is saved
            // and replaced by the test table, and the finally block puts it back because
            // GameSettings is shared by every test.
            var potDrop = GameSettings.SceneObjects.Get<object>("potDrop");
            var heavy = potDrop.Get<DropChanceData>("potHeavyDrop");
            potDrop.Set("potHeavyDrop", table);
            DropChanceData Drop(bool dropItems)
            {
                // A Heavy pot makes the task read the potHeavyDrop table. dropItems decides
                // whether the table's items can be rolled at all.
                var pot = new GameObject("Pot").AddComponent<Pot>().Set("dropType", DropType.Heavy).Set("dropItems", dropItems);
                var task = new GetPotDrop();
                task.Execute(pot, null);
                return (DropChanceData)task.outDrop.value;
            }
            try
            {
                var drop = Drop(true);
                // The 2-to-2 coin range is scaled by the gold multiplier raised by one: 2 × 2 = 4.
                Assert.Equal(4, drop.GoldCoins);
                Assert.Same(potion, drop.DroppedItems.Single().item);
                // With dropItems off, the same table and multipliers give coins but no items.
                Assert.Empty(Drop(false).DroppedItems);
            }
            finally
            {
                potDrop.Set("potHeavyDrop", heavy);
            }
        }

        [Fact]
        public void DialogueTasksOpenTheBoxSayASentenceThenARandomOneAndCloseIt()
        {
            // The UI scene is disposed when the test ends, so the dialogue objects it makes do not
            // outlive the test.
            using var scene = new UIScene();
            var dialogue = scene.Make<DialogueManager>();
            var sentence = dialogue.Get<TextMeshProUGUI>("sentenceBox");
            var open = new OpenDialogue();
            var say = new Say();
            // Speaker and sentence are given as localization terms. The boxes then show the
            // localized text, "Sword" for "Items/Sword".
            say.sayConfig.speaker = "Items/Sword";
            say.sayConfig.sentence = "Items/Potion";
            var sayRandom = new SayRandom();
            sayRandom.sayRandomConfig.speaker = "Items/Sword";
            sayRandom.sayRandomConfig.sentences.Add("Items/Herb");
            var close = new CloseDialogue();
            // ReadToTheEnd lets one second of frames pass, taps Submit to move on, then steps once
            // more so the running task sees the answer and finishes.
            void ReadToTheEnd()
            {
                EngineLoop.Run(1f);
                UIScene.Tap("UI/Submit");
                EngineLoop.Step(0.02f);
            }

            open.Execute(null, null);
            // OpenDialogue finishes only after a frame has run.
            EngineLoop.Step(0.02f);
            Assert.Equal(Status.Success, open.status);
            say.Execute(null, null);
            ReadToTheEnd();
            Assert.Equal((Status.Success, "Sword", "Potion"), (say.status, dialogue.Get<TextMeshProUGUI>("speakerBox").text, sentence.text));
            sayRandom.Execute(null, null);
            ReadToTheEnd();
            // With only one sentence in the list, the random pick is always "Herb".
            Assert.Equal((Status.Success, "Herb"), (sayRandom.status, sentence.text));
            // With no sentences to pick from, the random line fails at once.
            Assert.Equal(Status.Failure, new SayRandom().Execute(null, null));
            close.Execute(null, null);
            // CloseDialogue succeeds only after a step, and by then the dialogue object has been
            // deactivated.
            EngineLoop.Step(0.02f);

            Assert.Equal(Status.Success, close.status);
            Assert.False(dialogue.gameObject.activeSelf);
        }

        [Fact]
        public void PopupTasksGiveTheAnswerOfTheButtonPressedStartingOnTheOneAskedFor()
        {
            using var scene = new UIScene();
            // Both tasks drive the same small popup from the UIManager, one after the other.
            var popup = scene.Make<UIManager>().Get<Popup>("smallPopup");
            var ask = new RequestPopup();
            ask.requestPopupConfig.question = "Items/Lantern";
            ask.requestPopupConfig.confirm = "Items/Sword";
            ask.requestPopupConfig.deny = "Items/Herb";
            // startConfirming false makes the price popup start with deny selected instead of
            // confirm.
            var price = new RequestPricePopup { price = 50, startConfirming = false };
            price.requestBasicPopupConfig.question = "Items/Ore";

            ask.Execute(null, null);
            EngineLoop.Step(0.02f);
            Assert.Equal(("Lantern", "Sword"), (popup.Get<TMP_Text>("question").text, popup.Get<TMP_Text>("confirmText").text));
            // The plain request starts with the confirm button selected.
            Assert.Same(popup.Get<Button>("confirmButton").gameObject, UIScene.Selected);
            UIScene.SubmitSelected();
            // Submitting confirm ends the task with Success and a result of true.
            Assert.Equal((Status.Success, true), (ask.status, ask.result.value));

            price.Execute(null, null);
            EngineLoop.Step(0.02f);
            // The price is shown as a plain number, not as a localized term.
            Assert.Equal("50", popup.Get<TMP_Text>("price").text);
            Assert.Same(popup.Get<Button>("denyButton").gameObject, UIScene.Selected);
            UIScene.SubmitSelected();
            // Choosing deny still ends the task with Success. The answer is carried only in
            // result, here false.
            Assert.Equal((Status.Success, false), (price.status, price.result.value));
        }
    }
}
