using System;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Eltato.Data;
using Eltato.Shared;

namespace Eltato.ApplicationManager
{
    /// <summary>
    /// The game's manager, held by the first scene and kept alive across every scene load. It loads
    /// scenes on request, reports completed achievements to the store platform and passes changes of
    /// the window's focus on to its listeners.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// Raised with false when the game loses focus and with true when it regains it.
        /// </summary>
        public static event Action<bool> OnChanceFocus = f => { };

        /// <summary>
        /// Whether the video options are shown: only the PC build lets the player change them, the
        /// consoles fix them.
        /// </summary>
        public static bool DisplayVideo => GameSettings.Platform.PlatformType == PlatformType.Steam;

        protected override void Awake()
        {
            base.Awake();

            if (Instance == this)
            {
                DontDestroyOnLoad(gameObject);
            }
        }

        private void OnApplicationFocus(bool focus)
        {
            OnChanceFocus(focus);
        }

        /// <summary>
        /// Loads the scene named after the given member; the load takes effect on the next frame.
        /// </summary>
        public static void RequestLoadScene(GameScene scene)
        {
            SceneManager.LoadScene(scene.ToString());
        }

        /// <summary>
        /// Reports a completed achievement to the store platform under its platform identifier.
        /// </summary>
        public void NewAchievement(string steamApiName)
        {
            SteamUserStats.SetAchievement(steamApiName);
            SteamUserStats.StoreStats();
        }
    }
}
