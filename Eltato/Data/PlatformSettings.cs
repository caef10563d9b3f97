/*
 * Stores the build's platform choice, a device-detection override, a DRM switch and a set of debug
 * toggles in one editor-created asset. They are exposed as read-only properties, so they change
 * only by editing the asset.
 */
using UnityEngine;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Global/Platform", fileName = "PlatformSettings")]
    public class PlatformSettings : ScriptableObject
    {
        /// <summary>
        /// If left unset, this holds the enum's zero value.
        /// </summary>
        [SerializeField] private PlatformType platformType;
        [SerializeField, Tooltip("Ignore the device detector")] private bool forceDevice;
        [SerializeField, Tooltip("Digital rights management")] private bool checkDRM;

        // Debug tools
        [SerializeField] private bool profiler;
        [SerializeField] private bool playerInputDebug;
        [SerializeField] private bool displayRoom;
        [SerializeField] private bool questDebug;
        [SerializeField] private bool roomShortcuts;
        [SerializeField] private bool hideUI;
        [SerializeField] private bool godMode;
        [SerializeField] private bool levelUP;
        [SerializeField] private SteamAppID steamAppID;

        public PlatformType PlatformType => platformType;
        public bool CheckDRM => checkDRM;
        public bool Profiler => profiler;
        public bool PlayerInputDebug => playerInputDebug;
        public bool HideUI => hideUI;
        public bool GodMode => godMode;
        public bool LevelUP => levelUP;
        public bool RoomShortcuts => roomShortcuts;
        public bool DisplayRoom => displayRoom;
        public bool QuestDebug => questDebug;
        public bool ForceDevice => forceDevice;
        public SteamAppID SteamAppID => steamAppID;
    }
}
