/*
 * Tests PersistenceManager's key/value store for the current slot, written to and read back from
 * numbered slot files, and the global file that is kept apart from the slots. Two of the tests
 * follow counters (an achievement and a quest) whose progress lives in that store or in the asset
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Achievements;
using Eltato.ApplicationManager;
using Eltato.Persistence;
using Eltato.Persistence.QuestSystem;
using Eltato.Player.References;
using Eltato.Shared.Enums;
using Eltato.UI;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// Each test saves into a fresh folder and starts on a new game's empty slot.
    /// </summary>
    public class PersistenceTests : SaveFolderTest
    {
        /// <summary>
        /// NewSlot empties the in-memory store, so "k" reads its default of 0 until slot 0 is
        /// loaded back from its file.
        /// </summary>
        [Fact]
        public void SlotRoundTripsThroughItsFileAndEmptySlotLoadsAsNull()
        {
            PersistenceManager.Save("k", 5);
            var slotData = new GameSlotData { gameArea = GameArea.Forest, discoveredSlots = { new Vector2(2, 3) } };
            slotData.playerStatus.level = 7;
            PersistenceManager.Save(nameof(GameSlotData), slotData);
            PersistenceManager.SaveSlotAsync(0).AsTask().Wait();

            PersistenceManager.NewSlot();
            Assert.Equal(0, PersistenceManager.Load("k", 0));

            PersistenceManager.LoadSlotAsync(0).AsTask().Wait();
            Assert.Equal(5, PersistenceManager.Load("k", 0));
            // A key that was never saved returns the default passed in.
            Assert.Equal(-1, PersistenceManager.Load("absent", -1));

            // LoadDataFromSlotAsync reads one type straight from a slot file without making that
            // slot current.
            var read = PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(0).AsTask().Result;
            Assert.Equal(7, read.playerStatus.level);
            Assert.Equal(new[] { new Vector2(2, 3) }, read.discoveredSlots);
            // timePerArea was never filled in here, yet it comes back with one entry for each
            // GameArea value.
            Assert.Equal(Enum.GetValues<GameArea>().Length, read.timePerArea.Count);
            // A slot index that was never written gives null rather than an empty object.
            Assert.Null(PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(1).AsTask().Result);

            // ClearSlot removes slot 0's data, after which reading it gives null.
            PersistenceManager.ClearSlot(0);
            Assert.Null(PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(0).AsTask().Result);
        }

        [Fact]
        public void ReloadDropsWhatChangedSinceTheSlotWasSaved()
        {
            PersistenceManager.Save("gold", 10);
            PersistenceManager.SaveSlotAsync(2).AsTask().Wait();
            PersistenceManager.Save("gold", 99);

            // The reload reads back slot 2 as it was last saved, so the unsaved change to 99 is
            // lost and gold returns to 10.
            PersistenceManager.ReloadCurrentSlot();

            Assert.Equal(10, PersistenceManager.Load("gold", 0));
        }

        [Fact]
        public void GlobalFileKeepsOptionsOutsideTheSlots()
        {
            Assert.False(PersistenceManager.ContainsGlobalFile<GameplayOptionsData>());

            PersistenceManager.SaveGlobalFile(new GameplayOptionsData { screenShake = false });
            // The global file is not part of a slot, so starting a new slot leaves it in place.
            PersistenceManager.NewSlot();

            Assert.True(PersistenceManager.ContainsGlobalFile<GameplayOptionsData>());
            var options = PersistenceManager.LoadGlobalFile<GameplayOptionsData>(null);
            Assert.False(options.screenShake);
            // damagePopup was never set before saving, yet it loads as true.
            Assert.True(options.damagePopup);
        }

        [Fact]
        public void CounterAchievementReachesPlatformOnceAtItsGoalAcrossASlotReload()
        {
            new GameObject("Manager").AddComponent<GameManager>();
            var achievement = ScriptableObject.CreateInstance<IntAchievementData>().Set("steamApiName", "ACH_COUNT_TEST").Set("goal", 3);
            achievement.name = "Counter";
            int Received() => SteamUserStats.Achievements.Count(a => a == "ACH_COUNT_TEST");
            int before = Received();

            // Two of the goal's three are added and saved into slot 0. Loading slot 0 into a new
            // slot brings the count of 2 back.
            achievement.AddAmount(2);
            PersistenceManager.SaveSlotAsync(0).AsTask().Wait();
            PersistenceManager.NewSlot();
            PersistenceManager.LoadSlotAsync(0).AsTask().Wait();
            // At 2 of 3 nothing has been reported.
            Assert.Equal(before, Received());

            achievement.AddAmount(2);
            // Adding 2 to the restored count of 2 gives 4, which passes the goal of 3, and the
            // achievement is reported exactly once.
            Assert.Equal(before + 1, Received());
        }

        [Fact]
        public void QuestCompletesAfterItsGoalOfTicks()
        {
            // With a goal of 2, the first tick leaves the quest open and the second completes it.
            var quest = ScriptableObject.CreateInstance<QuestCounter>().Set("goal", 2);
            quest.name = "Quest";

            quest.Tick();
            Assert.False(quest.QuestIsCompleted());
            quest.Tick();
            Assert.True(quest.QuestIsCompleted());
        }
    }
}
