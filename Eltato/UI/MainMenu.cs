/*
 * Drives the main menu. Start plays the logo, background and button fade-ins and waits only on the
 * buttons; a submit or pause press during that wait skips straight to the end. Either way the
 * buttons snap to Normal and the first button is selected at the end of the frame. Save and
 * settings open their screens with a close callback that shows the title again and reselects the
 * button that opened them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Eltato.Inputs;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.UI {
    public class MainMenu : MonoBehaviour {
        [SerializeField] GameObject title = default;

        [Space]
        [SerializeField] Animator buttonsAnimator = default;
        [SerializeField] Animator danuBackgroundAnimator = default;
        [SerializeField] Animator logoAnimator = default;

        [Header("Buttons")]
        [SerializeField] Button firstBtn = default;
        [SerializeField] Button loadBtn = default;
        [SerializeField] Button settingsBtn = default;

        const string FadeIn = "FadeIn";
        const string Normal = "Normal";

        UIInputs uiInputs;

        IEnumerator Start() {
            uiInputs = new UIInputs(true);
            uiInputs.OnSubmitPressed += SkipButtonsFade;
            uiInputs.OnPause += SkipButtonsFade;

            logoAnimator.Play(FadeIn);
            danuBackgroundAnimator.Play(FadeIn);
            yield return buttonsAnimator.PlayCoroutine(FadeIn, 0);
            SkipButtonsFade();
        }

        void SkipButtonsFade() {
            // Stopping Start here keeps a skipped fade from running this method a second time when
            // the wait ends.
            StopAllCoroutines();
            uiInputs.Dispose();
            
            buttonsAnimator.Play(Normal);
            StartCoroutine(SelectDelay());
        }

        IEnumerator SelectDelay() {
            yield return new WaitForEndOfFrame();
            firstBtn.Select();
        }


        public void OnOpenSaveUI() {
            UIManager.SaveUI.OpenLoading(OnCloseSaveUI);
        }

        void OnCloseSaveUI() {
            title.SetActive(true);
            loadBtn.Select();
        }


        public void OnOpenSettings() {
            UIManager.Settings.OpenSettings(OnCloseSettings);
        }

        void OnCloseSettings() {
            title.SetActive(true);
            settingsBtn.Select();
        }


        public void OnExit() {
            Application.Quit();
        }
    }
}
