/*
 * Asset holding an achievement's Steam API name; Complete hands that name to the game manager
 * singleton.
 */
using UnityEngine;
using Eltato.ApplicationManager;
using Eltato.Shared;

namespace Eltato.Achievements
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Achievement/Achievement Data", fileName = "AchievementData")]
    public class AchievementData : ScriptableObject
    {
        public string SteamApiName => steamApiName;

        [SerializeField]
        private string steamApiName;

        public const string Achievement = "Achievement";

        private void FillName()
        {
            // Copies the asset's own name, so the API name matches the asset name.
            steamApiName = name;
        }

        public virtual void Complete()
        {
            Singleton<GameManager>.Instance.NewAchievement(steamApiName);
        }
    }

}
