/*
 * Runs the ritual and arena graph tasks one at a time. Each task is built with its inputs set in
 * an initializer, executed with a null agent and blackboard, and checked through the .value of its
 * output parameters. Several tasks read the loaded GameSettings or the PersistenceManager save
 * slot, so tests that depend on saved values start with NewSlot. One test swaps the shared arena
 * wave list and puts it back in a finally block, so later tests see the settings unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Achievements;
using Eltato.AI;
using Eltato.ApplicationManager;
using Eltato.Data;
using Eltato.NodeCanvas.Rituals;
using Eltato.NodeCanvas.Rituals.Arena;
using Eltato.NodeCanvas.UI;
using Eltato.Persistence;
using NodeCanvas.Framework;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The ritual and arena graph tasks, with the settings from Assets.
    /// </summary>
    public class RitualTasksTests : EngineTest
    {
        [Fact]
        public void RitualAndArenaInitsCopyTheirSettings()
        {
            var wheel = new WheelRitualInit();
            var cave = new CaveRitualInit();
            var gargoyles = new TripleGargoyleInit();
            var price = new GetArenaPrice();

            foreach (var task in new ActionTask[] { wheel, cave, gargoyles, price })
                Assert.Equal(Status.Success, task.Execute(null, null));

            // The literal expectations below are the values held in the loaded settings assets, so
            // editing those assets changes them.
            var settings = GameSettings.Areas.Forest.WheelRitual;
            Assert.Equal(settings.MaximumVelocity, wheel.maximumVelocityOut.value);
            // Same, not Equal: the task hands out the settings' own penalty list rather than a
            // copy.
            Assert.Same(settings.Penalties, wheel.penalties.value);
            Assert.Equal(10f, cave.damagePercentage.value);
            Assert.Equal(3f, gargoyles.triggerTime.value);
            Assert.Equal(100, price.arenaPrice.value);
        }

        [Fact]
        public void WheelSpinStepsTheAngleTurnsTheWheelAndReadsItsSection()
        {
            // One Execute moves currentVelocity from 0 to 10 toward the target of 100 and advances
            // the angle from 99.8 to 100, the figures asserted below.
            var step = new CalculateSmoothAngle
            {
                currentVelocity = 0f, targetVelocity = 100f, smoothness = 5f, angleOut = 99.8f,
                rotationDirection = CalculateSmoothAngle.RotationDirection.AntiClockwise,
            };
            var wheel = new GameObject("Wheel").transform;
            var turn = new SetRotationAngle { axis = Vector3.forward };
            var section = new GetWheelIndexByAngle();

            step.Execute(null, null);
            // The computed angle feeds both the rotation task and the section lookup, the same
            // chain a wheel graph follows.
            turn.angle = step.angleOut.value;
            turn.Execute(wheel, null);
            section.inAngle = step.angleOut.value;
            section.Execute(null, null);

            Assert.Equal(10f, step.currentVelocity.value, 3);
            Assert.Equal(100f, step.angleOut.value, 3);
            Assert.Equal(100f, wheel.eulerAngles.z, 3);
            Assert.Equal(2, section.outIndex.value);
            // Angles outside 0 to 360 still map to a section: 400 gives 7 and -10 gives 0.
            foreach (var (angle, index) in new[] { (400f, 7), (-10f, 0) })
            {
                section.inAngle = angle;
                section.Execute(null, null);
                Assert.Equal(index, section.outIndex.value);
            }
        }

        [Fact]
        public void PenaltyUnpacksTheIndexedOneAndFailsOutsideTheList()
        {
            var penalties = new List<Penalty> { new Penalty { penaltyType = Penalty.PenaltyType.ManaRemoval, manaPercentage = 30f } };
            var task = new ProcessPenalty { penalties = penalties, index = 0 };

            Assert.Equal(Status.Success, task.Execute(null, null));
            Assert.Equal(Penalty.PenaltyType.ManaRemoval, task.penaltyType.value);
            Assert.Equal(30f, task.manaToRemove.value);

            // Index 1 is past the end of a one-entry list. The task fails and leaves the preset
            // manaToRemove of 5 untouched.
            var outside = new ProcessPenalty { penalties = penalties, index = 1, manaToRemove = 5f };
            Assert.Equal(Status.Failure, outside.Execute(null, null));
            Assert.Equal(5f, outside.manaToRemove.value);
        }

        [Fact]
        public void ArenaWaveSpawnsAPuppetAtEachPointWithAnEnemy()
        {
            var prefab = new GameObject("Puppet");
            // The prefab is kept inactive while its components are added.
            prefab.SetActive(false);
            var puppet = prefab.AddComponent<ArenaPuppet>().Set("animator", prefab.AddComponent<Animator>());
            var enemy = ScriptableObject.CreateInstance<ArenaEnemy>();
            var arena = GameSettings.Areas.FloatLands.Arena;
            var waves = arena.EnemyWave;
            // Wave 0 is empty, and wave 1 places an enemy at LeftA and at UpB only, so two puppets
            // are expected.
            arena.EnemyWave = new[] { new ArenaWave(), new ArenaWave { EnemyLeftA = enemy, EnemyUpB = enemy } };
            try
            {
                var left = new GameObject("LeftA").transform;
                var up = new GameObject("UpB") { transform = { position = new Vector3(0, 4) } }.transform;
                // The puppet list starts with a null entry, so a count of 2 afterwards shows the
                // task replaces the list rather than appending to it.
                var task = new GetArenaPuppets
                {
                    waveIndex = 1, arenaPuppetPrefab = puppet, pointLeftA = left, pointUpB = up,
                    puppets = new List<Animator> { null },
                };

                task.Execute(null, null);

                Assert.Equal(2, task.puppets.value.Count);
                // The puppet at LeftA is parented to that point. The one at UpB is checked by its
                // world position (0, 4) instead.
                Assert.Same(left, task.puppets.value[0].transform.parent);
                Assert.Equal(new Vector3(0, 4), task.puppets.value[1].transform.position);
            }
            finally
            {
                arena.EnemyWave = waves;
            }
        }

        [Fact]
        public void RitualAchievementIsReportedOnceTheFourthRitualIsDone()
        {
            PersistenceManager.NewSlot();
            new GameObject("Manager").AddComponent<GameManager>();
            var achievement = ScriptableObject.CreateInstance<AchievementData>().Set("steamApiName", "ACH_RITUALS_TASK");
            // Achievements reported by earlier tests stay in the list, so only entries after this
            // count are inspected.
            int before = SteamUserStats.Achievements.Count;

            foreach (var ritual in Enum.GetValues<CompleteRitual.Rituals>())
            {
                // This is checked before each completion, including the last one, so the
                // achievement may appear only after every ritual value has been completed.
                Assert.DoesNotContain("ACH_RITUALS_TASK", SteamUserStats.Achievements.Skip(before));
                new CompleteRitual { ritual = ritual, achievement = achievement }.Execute(null, null);
            }

            Assert.Contains("ACH_RITUALS_TASK", SteamUserStats.Achievements.Skip(before));
        }

        private static TextMeshProUGUI Text() => new GameObject("Text").AddComponent<TextMeshProUGUI>();

        [Fact]
        public void ArenaInitShowsTheKeyTimesAndTheSavedRecordAndTheTimerMarksEachKeyOnceMissed()
        {
            PersistenceManager.NewSlot();
            // 83.456 s formats as "01:23.45": the hundredths are cut off, not rounded up to .46.
            PersistenceManager.Save("Arena", 83.456f);
            var init = new ArenaInit { persistenceKey = "Arena", goldScoreTmp = Text(), silverScoreTmp = Text(), playerRecordTmp = Text() };
            var goldMissed = new GameObject("GoldMissed");
            var silverMissed = new GameObject("SilverMissed");
            var timer = new UpdateArenaUI { timer = Text(), goldKeyUnavailable = goldMissed, silverKeyUnavailable = silverMissed };

            init.Execute(null, null);
            timer.Execute(null, null);

            Assert.Equal(("02:00.00", "03:00.00", "01:23.45"), (init.goldScoreTmp.value.text, init.silverScoreTmp.value.text, init.playerRecordTmp.value.text));
            Assert.Equal((83.456f, 2f), (init.playerRecord.value, init.cageDelay.value));
            // At time zero, neither missed-key marker is shown.
            Assert.False(goldMissed.activeSelf || silverMissed.activeSelf);
            // 121 s is past the gold time of 02:00 but inside the silver time of 03:00, so only
            // the gold marker turns on. Another 60 s makes 181 s, which passes silver too.
            EngineLoop.Step(121f);
            timer.Execute(null, null);
            Assert.Equal(("02:01.00", 121f), (timer.timer.value.text, timer.arenaTime.value));
            Assert.True(goldMissed.activeSelf);
            Assert.False(silverMissed.activeSelf);
            EngineLoop.Step(60f);
            timer.Execute(null, null);
            Assert.True(silverMissed.activeSelf);
        }

        [Fact]
        public void ArenaRewardsKeepTheFasterRecordAndLineUpAKeyPerMissingRelicWithinItsTime()
        {
            PersistenceManager.NewSlot();
            AnalyticsTests.SetNewGamePlayer();
            var relic = ScriptableObject.CreateInstance<RelicItemData>();
            // Keys start inactive so the reward task's activation of them can be seen.
            Transform Key()
            {
                var key = new GameObject("Key");
                key.SetActive(false);
                return key.transform;
            }
            // Each call builds a fresh task with the same relic for all three tiers and new keys
            // and text. Runs share nothing except the saved record.
            SetupArenaRewards Run(float time, float record)
            {
                var rewards = new SetupArenaRewards
                {
                    persistenceKey = "Arena", arenaTime = time, playerRecord = record, playerRecordTmp = Text(),
                    goldRelic = relic, silverRelic = relic, bronzeRelic = relic,
                    dropItemCenter = new GameObject("Center").transform, goldKey = Key(), silverKey = Key(), bronzeKey = Key(),
                };
                rewards.Execute(null, null);
                return rewards;
            }

            // A record of 0 counts as none: 100 s is saved, shown as "01:40.00" and marked as a
            // high score. All three keys are lined up at x -1, 0 and 1 around the center at the
            // origin.
            var first = Run(100f, 0f);
            Assert.Equal((100f, "01:40.00", true, true), (PersistenceManager.Load("Arena", 0f), first.playerRecordTmp.value.text, first.highScore.value, first.haveKeyAvailable.value));
            Assert.Equal((-1f, 0f, 1f), (first.goldKey.value.position.x, first.silverKey.value.position.x, first.bronzeKey.value.position.x));

            // 150 s is slower than the 100 s record, which stays saved. It misses the 02:00 gold
            // time, so the gold key stays off and the remaining two keys are centered at -0.5 and
            // 0.5.
            var slower = Run(150f, 100f);
            Assert.Equal((100f, 100f, false), (slower.playerRecord.value, PersistenceManager.Load("Arena", 0f), slower.highScore.value));
            Assert.False(slower.goldKey.value.gameObject.activeSelf);
            Assert.Equal((-0.5f, 0.5f), (slower.silverKey.value.position.x, slower.bronzeKey.value.position.x));
        }
    }
}
