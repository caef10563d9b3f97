/*
 * Tracks which map slots the player has entered, as a static list of slot indices stored as
 * Vector2. SetMapSettings must run first: it loads settings, prunes the list and subscribes to
 * position changes, and Dispose removes that subscription. Each index change adds the current slot
 * once and raises OnSlotDiscovered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltato.Level.Level.Map;
using UnityEngine;

namespace Eltato.Level.Map
{
    public static class MapManager
    {
        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public static event Action OnSlotDiscovered = () => { };

        public static List<Vector2> DiscoveredSlots { get; private set; }
        public static MapSettings Settings { get; private set; }
        private static MapData Map => Settings.MapData;

        public static bool MapIsCompletelyExplored => DiscoveredSlots.Count == _slotsCount;

        private static int _slotsCount = 0;
        
        public static void SetMapSettings(MapSettings settings, List<Vector2> discoveredSlotsSave)
        {
            Settings = settings;

            // The save list is kept by reference, so the pruning below also changes the caller's
            // list.
            DiscoveredSlots = discoveredSlotsSave;
            
            // Each call adds another subscription, so pair every call with Dispose.
            LevelPositionController.OnIndexChange += DiscoverSlot;

            // Collected with ToList first because removing from the list while the Where query
            // enumerates it would throw.
            var invalidDiscoveredSlots = DiscoveredSlots.Where(SlotIsEmptyOrInvalid).ToList();

            foreach (var invalidSlotIndex in invalidDiscoveredSlots)
                DiscoveredSlots.Remove(invalidSlotIndex);

            // Count of non-empty slots, the denominator for exploration; e.g. 30 discovered of 120
            // gives 25 percent.
            _slotsCount = Map.AllChunk.Count((slot) => slot.IsEmpty() == false);
        }

        public static float GetExplorationRate() => (float)DiscoveredSlots.Count / (float)_slotsCount * 100f;

        public static void Dispose() => LevelPositionController.OnIndexChange -= DiscoverSlot;

        public static bool HasBeenDiscovered(SlotIndex slot) => DiscoveredSlots.Contains((Vector2)slot);

        private static bool SlotIsEmptyOrInvalid(Vector2 index)
        {
            SlotIndex slotIndex = new SlotIndex(index);
            return Map.IsValid(slotIndex) == false || MapSlot.IsEmpty(Map[slotIndex]);
        }

        private static void DiscoverSlot()
        {
            SlotIndex currentIndex = LevelManager.CurrentIndex;

            if (!HasBeenDiscovered(currentIndex))
            {
                DiscoveredSlots.Add((Vector2)currentIndex);
                OnSlotDiscovered();
            }
        }

        public static void ExploreAll()
        {
            // Replaces the list with every non-empty slot without raising OnSlotDiscovered,
            // dropping the reference to the save list.
            DiscoveredSlots = Map.AllChunk
                .Where((slot) => slot.IsEmpty() == false)
                .Select(s => (Vector2)s.SlotIndex).ToList();
        }

        public static List<SlotIndex> GetDiscoveredSaveSlots()
        {
            return LevelManager.RoomsWithSavePoint.Where(HasBeenDiscovered).ToList();
        }
    }
}
