/*
 * Runs the game manager through the engine loop. A requested scene load finishes within one step
 * and removes the old scene's objects, while the first manager survives and stays the singleton
 * and a second manager is removed. Completing an achievement adds its id to the platform list on
 * every call, and focus changes reach the manager's event in order. Handlers added to static
 * events are taken off in finally blocks, so a failed assertion leaves none behind for later
 * tests.
 */
using System.Collections.Generic;
using System.Linq;
using Eltato.Achievements;
using Eltato.ApplicationManager;
using Eltato.Shared;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Eltato.Tests
{
    public class ApplicationManagerTests : EngineTest
    {
        [Fact]
        public void GameManagerSurvivesSceneLoadAndIsNotReplaced()
        {
            var loaded = new List<string>();
            void OnLoaded(Scene scene, LoadSceneMode mode) => loaded.Add(scene.name);
            SceneManager.sceneLoaded += OnLoaded;
            try
            {
                var first = new GameObject("Manager").AddComponent<GameManager>();
                var sceneObject = new GameObject("Scene object");

                GameManager.RequestLoadScene(GameScene.Gameplay);
                EngineLoop.Step(0.02f);

                Assert.Equal(new[] { "Gameplay" }, loaded);
                Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
                // Checked with == rather than Assert.Null: a destroyed Unity object still exists
                // as a C# reference and compares equal to null only through the object's ==
                // operator.
                Assert.True(sceneObject == null);
                Assert.True(first != null);
                Assert.Same(first, Singleton<GameManager>.Instance);

                var second = new GameObject("Manager").AddComponent<GameManager>();
                EngineLoop.Step(0.02f);

                // The duplicate is gone after the step, and the singleton is still the first
                // manager.
                Assert.True(second == null);
                Assert.Same(first, Singleton<GameManager>.Instance);
            }
            finally
            {
                SceneManager.sceneLoaded -= OnLoaded;
            }
        }

        [Fact]
        public void CompletedAchievementReachesPlatformOncePerCall()
        {
            new GameObject("Manager").AddComponent<GameManager>();
            var achievement = ScriptableObject.CreateInstance<AchievementData>();
            achievement.name = "ACH_X_TEST";
            typeof(AchievementData).GetMethod("FillName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(achievement, null);
            // The achievement list is shared by all tests, so the test counts entries first and
            // then expects exactly two more: one per Complete call, with no check against an
            // earlier completion.
            int before = SteamUserStats.Achievements.Count(a => a == "ACH_X_TEST");

            achievement.Complete();
            achievement.Complete();

            Assert.Equal(before + 2, SteamUserStats.Achievements.Count(a => a == "ACH_X_TEST"));
        }

        [Fact]
        public void FocusChangeReachesSubscribers()
        {
            new GameObject("Manager").AddComponent<GameManager>();
            var seen = new List<bool>();
            void OnFocus(bool focus) => seen.Add(focus);
            GameManager.OnChanceFocus += OnFocus;
            try
            {
                EngineLoop.SetFocus(false);
                EngineLoop.SetFocus(true);
            }
            finally
            {
                GameManager.OnChanceFocus -= OnFocus;
            }

            Assert.Equal(new[] { false, true }, seen);
        }

        [Fact]
        public void VideoOptionsShowOnThePcBuildOfTheShippedSettings()
        {
            Assert.True(GameManager.DisplayVideo);
        }
    }
}
