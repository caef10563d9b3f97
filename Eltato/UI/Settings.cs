/*
 * Settings menu root that loads every options page in Init and shows or hides itself on request.
 * OpenSettings stores a close callback, activates the menu and selects the language button.
 * OnCloseSettings hides the menu and runs that callback, so it must follow an OpenSettings call or
 * closeCallback is still null.
 */
using I2.Loc;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Eltato.Data;
using Eltato.Audio;
using Eltato.Shared;
using Eltato.Inputs;
using Eltato.ApplicationManager;
using System;

namespace Eltato.UI
{
    public class Settings : MonoBehaviour
    {
        [Header("Config")]
        [SerializeField] VideoSettings videoSettings = null;
        [SerializeField] AudioSettings audioSettings = null;
        [SerializeField] GameplaySettings gameplaySettings = null;
        [SerializeField] ControlsSettings controlsSettings = null;

        [Space]
        [SerializeField] Button languageBtn = null;
        [SerializeField] Button videoBtn = null;
        [SerializeField] Button audioBtn = null;

        Action closeCallback;

        public void Init()
        {
            if (GameManager.DisplayVideo)
                videoSettings.LoadVideoSettings();
            else
            {
                // With video not displayed, the video button is hidden and the language and audio
                // buttons are linked directly, so vertical navigation skips the gap. Navigation is
                // a struct, hence the copy, edit and reassign.
                videoBtn.gameObject.SetActive(false);

                Navigation languageNavigation = languageBtn.navigation;
                languageNavigation.selectOnDown = audioBtn;
                languageBtn.navigation = languageNavigation;

                Navigation audioNavigation = audioBtn.navigation;
                audioNavigation.selectOnUp = languageBtn;
                audioBtn.navigation = audioNavigation;
            }

            audioSettings.LoadAudioSettings();
            gameplaySettings.LoadGameSettings();
            controlsSettings.LoadInputSettings();
        }

        public void OpenSettings(Action onClose)
        {
            closeCallback = onClose;

            gameObject.SetActive(true);
            languageBtn.Select();
        }

        public void OnCloseSettings()
        {
            gameObject.SetActive(false);
            closeCallback.Invoke();
        }
    }
}
