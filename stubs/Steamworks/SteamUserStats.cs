// Stand-in for the Steamworks store platform's achievement API, written for this project. A plain
// platform stand-in: it reaches no store and only keeps what it is told, where a caller can read it.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly List<string> achievements = new List<string>();

        /// <summary>Every achievement name set, in order, one entry per call.</summary>
        public static IReadOnlyList<string> Achievements => achievements;

        /// <summary>How many times the stats were stored.</summary>
        public static int StoreCount { get; private set; }

        public static bool SetAchievement(string pchName)
        {
            achievements.Add(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            StoreCount++;
            return true;
        }
    }
}
