/*
 * Keeps the resolution, full-screen and vSync choices in a VideoOptionsData that LoadVideoSettings
 * loads or creates, shows them on the navigators and applies them to the screen. Each navigator
 * change applies at once, and disabling the page saves the data. The resolution navigator lists
 * the screen's resolutions; a stored size the screen lacks, such as the default 0 x 0, takes the
 * largest. The toggles show disabled at index 0 and enabled at index 1, as in GameplaySettings.
 */
using I2.Loc;
using System;
using System.Linq;
using UnityEngine;
using Eltato.UIElements;
using Eltato.Persistence;

namespace Eltato.UI
{
    public class VideoSettings : MonoBehaviour
    {
        [SerializeField] private Navigator resolutionNavigator = null;
        [SerializeField] private Navigator fullScreenNavigator = null;
        [SerializeField] private Navigator vSyncNavigator = null;

        [Header("Texts")]
        [SerializeField] private LocalizedString enabledText = null;
        [SerializeField] private LocalizedString disabledText = null;

        private VideoOptionsData videoData;
        private Resolution[] resolutions;

        private string[] ToggleText => new string[] { disabledText, enabledText };

        private void Awake()
        {
            UpdateNavigators();
            LocalizationManager.OnLocalizeEvent += UpdateNavigators;
        }
        private void OnDestroy() => LocalizationManager.OnLocalizeEvent -= UpdateNavigators;

        public void LoadVideoSettings()
        {
            if (PersistenceManager.ContainsGlobalFile<VideoOptionsData>())
                videoData = PersistenceManager.LoadGlobalFile<VideoOptionsData>(null);

            else
            {
                videoData = new VideoOptionsData();
                PersistenceManager.SaveGlobalFile(videoData);
            }

            resolutions = Screen.resolutions;
            int resolutionIndex = Array.FindIndex(resolutions,
                r => r.width == videoData.resolutionWidth && r.height == videoData.resolutionHeight);
            if (resolutionIndex < 0)
                resolutionIndex = resolutions.Length - 1;

            resolutionNavigator.Init(resolutions.Select(r => $"{r.width} x {r.height}").ToArray(), resolutionIndex);
            fullScreenNavigator.Init(ToggleText, videoData.fullScreen ? 1 : 0);
            vSyncNavigator.Init(ToggleText, videoData.vSync > 0 ? 1 : 0);

            OnSetResolution(resolutionIndex);
            QualitySettings.vSyncCount = videoData.vSync;
        }

        private void OnDisable()
        {
            PersistenceManager.SaveGlobalFile(videoData);
        }

        private void UpdateNavigators()
        {
            fullScreenNavigator.UpdateTexts(ToggleText);
            vSyncNavigator.UpdateTexts(ToggleText);
        }

        public void OnSetResolution(int index)
        {
            videoData.resolutionWidth = resolutions[index].width;
            videoData.resolutionHeight = resolutions[index].height;
            Screen.SetResolution(videoData.resolutionWidth, videoData.resolutionHeight, videoData.fullScreen);
        }

        public void OnSetFullScreen(int enabled)
        {
            videoData.fullScreen = enabled == 1;
            Screen.SetResolution(videoData.resolutionWidth, videoData.resolutionHeight, videoData.fullScreen);
        }

        public void OnSetVSync(int enabled)
        {
            videoData.vSync = enabled;
            QualitySettings.vSyncCount = videoData.vSync;
        }
    }
}
