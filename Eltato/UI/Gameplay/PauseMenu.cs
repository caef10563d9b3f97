/*
 * Pauses and resumes gameplay from the pause and map inputs and when game focus is lost, and shows
 * a timed note tip after a note is collected. PauseGame is the only place that sets the paused
 * flag. It plays the open, notes or close sound, raises OnPauseGame, sets Time.timeScale to 0 or 1
 * and toggles player input. After pausing, the code opens the main screen, the map, or the archive
 * screen if the tip is showing. Handlers subscribed in Awake are removed in OnDestroy.
 */
using System.Collections;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Inputs;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Eltato.Shared.ExtensionMethods;
using Eltato.Player.References;
using Eltato.ApplicationManager;
using System;

namespace Eltato.UI.Gameplay
{
    public class PauseMenu : MonoBehaviour
    {
        #region VARIABLES

        /// <summary>
        /// Starts with an empty handler so Invoke can run without a null check even when nothing
        /// else is subscribed.
        /// </summary>
        public static event Action<bool> OnPauseGame = c => { };

        [SerializeField] private LocalizedString lostDataQuestion;
        [SerializeField] private GameObject mainScreen;
        [SerializeField] private GameObject mapScreen;
        [SerializeField] private ArchiveScreen archiveScreen;
        [SerializeField] private Animator noteTutorial;
        [SerializeField] private Button resumeBtn;
        [SerializeField] private Button settingsBtn;
        [SerializeField] private Button mainMenuBtn;
        [SerializeField] private UnityEvent onMainMenu;
        [SerializeField] private SoundReference openMenuSound;
        [SerializeField] private SoundReference closeMenuSound;
        [SerializeField] private SoundReference notesShortcutSound;

        private UIInputs uiInputs;

        private const string FadeIn = "FadeIn";
        private const string FadeOut = "FadeOut";
        private const string Hide = "Hide";

        /// <summary>
        /// Running tip timer. It is null when no timer is active and once the timer has moved on to
        /// fading out.
        /// </summary>
        private Coroutine noteTutorialCoroutine;

        private bool paused;
        /// <summary>
        /// True from a note pickup until the tip has faded or the archive is opened. It picks the
        /// pause sound and makes pausing open the archive.
        /// </summary>
        private bool displayingNoteTip;
        private bool CanPause => PlayerReference.InputActive;

        #endregion

        #region MONOBEHAVIOUR

        private void Awake()
        {
            uiInputs = new UIInputs(true);

            uiInputs.OnPause += OnPressPause;
            uiInputs.OnMap += OnPressMap;

            OnPauseGame += AudioController.PauseSounds;

            GameManager.OnChanceFocus += OnChanceFocus;
            PlayerReference.OnCollectItem += OnCollectItem;
        }
        /// <summary>
        /// The static events keep a reference to these handlers, so they are removed here to stop
        /// calls reaching a destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            uiInputs.Dispose();
            OnPauseGame -= AudioController.PauseSounds;

            GameManager.OnChanceFocus -= OnChanceFocus;
            PlayerReference.OnCollectItem -= OnCollectItem;
        }

        #endregion

        #region MENU TUTORIAL

        private void OnCollectItem(ItemData item)
        {
            if (item is NoteItemData)
            {
                displayingNoteTip = true;

                // A repeat pickup while the timer runs restarts the wait without replaying FadeIn,
                // so the tip simply stays up longer.
                if (noteTutorialCoroutine != null)
                {
                    StopCoroutine(noteTutorialCoroutine);
                }
                else
                {
                    noteTutorial.Play(FadeIn);
                }

                noteTutorialCoroutine = StartCoroutine(NoteTutorial());
            }
        }
        private IEnumerator NoteTutorial()
        {
            // WaitForSeconds uses scaled time, so this wait is frozen while the game is paused
            // with timeScale 0.
            yield return new WaitForSeconds(GameSettings.UI.NoteShotcutDuration);

            // Cleared before fading so that a pickup during the fade plays FadeIn again and starts
            // a new timer instead of stopping this one.
            noteTutorialCoroutine = null;
            yield return noteTutorial.PlayCoroutine(FadeOut);

            // If a new timer started during the fade, the tip is still wanted and the flag is
            // kept.
            if (noteTutorialCoroutine == null)
            {
                displayingNoteTip = false;
            }
        }
        #endregion

        #region MENU

        private void OnChanceFocus(bool focusOnGame)
        {
            if (!focusOnGame && !paused)
            {
                OnPressPause();
            }
        }
        private void OnPressMap()
        {
            // With input inactive, the map key can only close an open map and resume.
            if (!CanPause)
            {
                if (mapScreen.activeSelf)
                {
                    mapScreen.SetActive(false);
                    OnResume();
                }

                return;
            }

            PauseGame(true);
            mapScreen.SetActive(true);
        }
        private void OnPressPause()
        {
            // While paused, the pause key resumes only from the main screen. With the map or
            // archive open it does nothing here.
            if (paused)
            {
                if (mainScreen.activeSelf)
                {
                    OnResume();
                }

                return;
            }

            if (!CanPause)
            {
                return;
            }

            // This must run before OpenArchiveScreen, which clears displayingNoteTip. In the other
            // order the notes shortcut sound would never be chosen.
            PauseGame(true);

            // OPEN NOTE COLLECTION (REQUIERES GET FIRST NOTE)

            if (displayingNoteTip)
            {
                OpenArchiveScreen();
                return;
            }

            mainScreen.SetActive(true);
            this.SelectWithDelay(resumeBtn);
        }
        public void OnResume()
        {
            // The guard keeps repeated calls from replaying the close sound and resetting time.
            if (!paused)
            {
                return;
            }

            PauseGame(false);
            EventSystem.current.SetSelectedGameObject(null);
            mainScreen.SetActive(false);
        }
        private void PauseGame(bool pause)
        {
            paused = pause;

            if (pause)
            {
                if (displayingNoteTip)
                {
                    notesShortcutSound.PlaySound();
                }
                else
                {
                    openMenuSound.PlaySound();
                }
            }
            else
            {
                closeMenuSound.PlaySound();
            }

            OnPauseGame.Invoke(pause);

            Time.timeScale = pause ? 0 : 1;
            PlayerReference.SetActivePlayerInput<PauseMenu>(!pause, this);
        }

        private void OpenArchiveScreen()
        {
            // Stops the tip timer and hides the tip at once, so the timer cannot fade it or reset
            // the flag later.
            if (noteTutorialCoroutine != null)
            {
                StopCoroutine(noteTutorialCoroutine);
                noteTutorialCoroutine = null;
            }

            noteTutorial.Play(Hide);
            displayingNoteTip = false;

            archiveScreen.gameObject.SetActive(true);
        }

        // BUTTONS
        public void OnMainMenu()
        {
            // UI inputs stay off while the question popup is open, so the pause and map keys
            // cannot act behind it. They come back only if the player declines.
            uiInputs.SetActive(false);

            UIManager.BigPopup.RequestQuestion(lostDataQuestion, result =>
            {
                if (result)
                {
                    onMainMenu.Invoke();
                }
                else
                {
                    uiInputs.SetActive(true);
                    mainMenuBtn.Select();
                }
            }, false);
        }
        public void OnOpenSettings()
        {
            mainScreen.SetActive(false);
            // OnCloseSettings is passed as the callback that restores the main screen and focuses
            // the settings button.
            UIManager.Settings.OpenSettings(OnCloseSettings);
        }
        private void OnCloseSettings()
        {
            mainScreen.SetActive(true);
            settingsBtn.Select();
        }

        #endregion
    }
}
