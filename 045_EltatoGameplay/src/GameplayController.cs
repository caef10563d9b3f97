using System.Collections.Generic;
using Eltato.Level;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shared;
using Eltato.Shared.Enums;
using Eltato.UI.Gameplay;
using UnityEngine;

namespace Eltato.Gameplay
{
    /// <summary>
    /// The gameplay scene's controller. It hands out the scene's shared references and its HUD
    /// notifications, and counts the time played in each game area until it is written into the
    /// slot's data.
    /// </summary>
    public class GameplayController : Singleton<GameplayController>
    {
        [SerializeField] private GameplayReferences gameplayReferences = new GameplayReferences();
        [SerializeField] private Notifications notifications;

        /// <summary>
        /// The time played in each area since the slot's data was last written.
        /// </summary>
        private readonly Dictionary<GameArea, float> timePerArea = new Dictionary<GameArea, float>();

        public static GameplayReferences GameplayReferences => Instance.gameplayReferences;
        public static Notifications Notifications => Instance.notifications;

        private void Update()
        {
            // Scaled time, so pauses and room loads (time scale 0) are not counted.
            var area = LevelManager.CurrentRoomInfo.GameArea;
            timePerArea.TryGetValue(area, out var time);
            timePerArea[area] = time + Time.deltaTime;
        }

        /// <summary>
        /// Adds the time played in each area since the last call to the slot's GameSlotData.
        /// </summary>
        public void OnGameSlotData()
        {
            var slotData = PersistenceManager.Load(nameof(GameSlotData), new GameSlotData());

            foreach (var (area, time) in timePerArea)
            {
                slotData.timePerArea[area] += time;
            }
            timePerArea.Clear();

            PersistenceManager.Save(nameof(GameSlotData), slotData);
        }
    }
}
