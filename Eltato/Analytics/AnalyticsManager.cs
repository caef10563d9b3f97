using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Unity.Services.Core;
using Unity.Services.Analytics;
using Eltato.Player.References;
using Eltato.Level;
using Eltato.Shared.Enums;

namespace Eltato.Analytics
{
    /// <summary>
    /// Entry point to handle sending custom analytics data.
    /// </summary>
    /// <remarks>
    /// #    DO NOT CREATE CUSTOM ANALYTICS METRICS VIA THE UNITY ANALYTICS APP    #
    /// 
    /// With this client-side implementation, all the event metric and its properties get created on custom data sent.
    /// So, we only need to create funnels and charts in the UAAH website using the desired queries.
    /// </remarks>
    public static class AnalyticsManager
    {
        /// <summary>
        /// True while the last loaded scene was the gameplay scene; starts false, so the first
        /// gameplay load counts as entering.
        /// </summary>
        private static bool currentSceneGameplay;
        /// <summary>
        /// Starts at MaxValue until gameplay is entered, so an exit before any entry gives a
        /// negative duration.
        /// </summary>
        private static float gameplayStartTime = float.MaxValue;
        private const string Gameplay = "Gameplay";

        /// <summary>  
        /// Initialize the UnityServices and properly set the analytics consent parameter.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static async void Startup()
        {
            try
            {
                await UnityServices.InitializeAsync(new InitializationOptions());

                // Consent is checked before the quit and scene handlers are hooked, so a failed
                // check leaves no event sent by them.
                await AnalyticsService.Instance.CheckForRequiredConsents();

                
                // Hooked only after both awaits succeed; a ConsentCheckException skips the hooks
                // entirely.
                Application.quitting += OnApplicationQuit;
                SceneManager.sceneLoaded += OnSceneLoaded;
            }
            catch (ConsentCheckException e)
            {
                Debug.LogError(
                    $"Something went wrong when checking the GeoIP, Reason: {e.Reason}\nMessage: {e.Message}");
            }
        }

        /// <summary>
        /// Send the analytic data for when the player defeats a boss.
        /// </summary>
        public static void BossDefeated(string boss, float duration)
        {
            SendCustomData(new BossDefeatedAnalysis(boss, duration));
        }

        /// <summary>
        /// Send the analytic data for when the player concludes the game.
        /// </summary>
        public static void GameEnding(string endingType, Dictionary<GameArea, float> timePerArea)
        {
            // Sums the per-area times, then divides by the area count. Example: 120 and 60 seconds
            // over two areas gives 90.
            float averageTimePerArea = 0f;

            foreach (float time in timePerArea.Values)
            {
                averageTimePerArea += time;
            }

            // An empty dictionary divides 0 by 0, which yields NaN for a float rather than
            // throwing.
            averageTimePerArea /= timePerArea.Count;
            
            var analytic = new GameEndingAnalysis
            {
                EndingType = endingType,
                AverageTimePerArea = averageTimePerArea,
            };
            
            SendCustomData(analytic);
        }

        /// <summary>
        /// Send the analytic data for when the player dies.
        /// </summary>
        public static void PlayerDeath(string deathReason)
        {
            // The base constructor runs first, so player stats are captured before these fields
            // are set.
            var analytic = new PlayerDeathAnalysis
            {
                DeathRoom = LevelManager.CurrentRoomInfo.PrefabName,
                DeathReason = deathReason,
            };
            
            SendCustomData(analytic);
        }

        /// <summary>
        /// Detect entering and exiting gameplay scene, then send player behvior analytics.
        /// </summary>
        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Only a change between gameplay and non-gameplay acts; loading gameplay again while
            // in gameplay keeps the start time.
            bool sceneGameplayBefore = currentSceneGameplay;
            currentSceneGameplay = scene.name == Gameplay;

            if (sceneGameplayBefore != currentSceneGameplay)
            {
                if (currentSceneGameplay == true)
                {
                    // Real time since startup keeps counting while timeScale is paused, so pauses
                    // count toward the duration.
                    gameplayStartTime = Time.realtimeSinceStartup;
                }
                else
                {
                    // The room is read after the new scene has loaded, so it is whatever
                    // LevelManager still holds then.
                    var analytic = new ExitGameplayAnalysis
                    {
                        LastRoom = LevelManager.CurrentRoomInfo.PrefabName,
                        GameplayDuration = Time.realtimeSinceStartup - gameplayStartTime,
                    };
                    
                    SendCustomData(analytic);
                }
            }
        }

        /// <summary>
        /// Detect application shutting down and send state analytics.
        /// </summary>
        private static void OnApplicationQuit()
        {
            // Total time is measured from application startup, not from entering gameplay.
            var analytic = new ApplicationQuitAnalysis
            {
                LastActiveScene = SceneManager.GetActiveScene().name,
                TotalTimePlayed = Time.realtimeSinceStartup, // Playtime
            };

            SendCustomData(analytic);
            // Manually flush any events not yet sent if the app has not been closed kindly
            AnalyticsService.Instance.Flush();
        }
        
        /// <summary>
        /// Iterate all analytic data properties and send them in a single custom data event.
        /// </summary>
        private static void SendCustomData(IAnalyticData data)
        {
            // Only public writable instance properties are sent, so the get-only Event is left out
            // of the parameters. Names become camelCase, for example PlayerGold becomes
            // playerGold.
            var analyticData = data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite)
                .ToDictionary(prop => ToLowerFirstChar(prop.Name), 
                    prop => GetProperty(prop, data));
            
            // The enum name becomes the event name, for example BossDefeated becomes bossDefeated.
            var eventName = ToLowerFirstChar(data.Event.ToString());

            AnalyticsService.Instance.CustomData(eventName, analyticData);
        }
        
        /// <summary>
        /// To lower the first character in a string.
        /// </summary>
        private static string ToLowerFirstChar(string input)
            => $"{char.ToLower(input[0])}{input.Substring(1)}";
        
        /// <summary>
        /// Get the analytic data value
        /// </summary>
        private static object GetProperty(PropertyInfo property, object from)
        {
            // A null string is sent as empty; a null of any other type throws InvalidCastException
            // with the type name.
            var value = property.GetValue(from);

            if (value == null)
            {
                if (property.PropertyType == typeof(string))
                    return string.Empty;
                else
                    throw new InvalidCastException(property.PropertyType.Name);

            }
            else
            {
                return value;
            }
        }
    }
}
