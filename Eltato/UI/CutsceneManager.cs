/*
 * Plays a timeline cutscene with overlay fades and a hold-to-skip control. PlayCutscene locks
 * player input, sets the FMOD cutscene parameter and starts the director, while UpdateUI times the
 * overlay fades against the cutscene length. Holding skip fills the icon each fixed step until the
 * hold time is reached, and then the director jumps to near its end. Whether it finishes or is
 * skipped, the director's stopped event runs OnCutsceneStop, which hides everything and restores
 * audio and input.
 */
using Cysharp.Threading.Tasks;
using Eltato.Audio;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;
using Eltato.Player.References;
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Eltato.UI
{
    public class CutsceneManager : MonoBehaviour
    {
        [Header("Cutscene")]
        [SerializeField] private Image skipIcon;
        [SerializeField] private Animator skipAnimator;
        [SerializeField] private Animator overlayAnimator;

        [Header(" - Events")]
        [SerializeField] private GameEvent onCutsceneStart;
        [SerializeField] private GameEvent onCutsceneEnd;
        [SerializeField] private GameEvent onCutsceneSkip;

        private UIInputs uiInputs;

        private CutsceneRequest currentCutscene;
        private bool skipPressed;
        /// <summary>
        /// Seconds the skip button has been held, counted in fixed steps; it is reset to 0 on
        /// release or when a new cutscene starts.
        /// </summary>
        private float pressedTime;

        private const string FadeIn = "FadeIn";
        private const string FadeOut = "FadeOut";
        private const string Hide = "Hide";
        private const string Show = "Show";
        private UISettings gameSettings => GameSettings.UI;
        private float TimeToSkip => gameSettings.TimeToSkipCutscene;

        private void Awake()
        {
            uiInputs = new UIInputs(false);
            uiInputs.OnSkipCutscene += OnSkip;
        }

        private void OnDestroy()
        {
            uiInputs.Dispose();
        }

        private void OnEnable()
        {
            uiInputs.SetActive(true);
        }

        private void OnDisable()
        {
            uiInputs.SetActive(false);
        }

        public void PlayCutscene(CutsceneRequest request)
        {
            // ResetValues activates this object, which must happen before the StartCoroutine
            // below, because a coroutine can't start on an inactive object; activation also turns
            // on the UI inputs through OnEnable.
            ResetValues();

            PlayerReference.SetActivePlayerInput(false, this);
            AudioManager.SetGlobalParameter(GlobalFMODParameter.InCutscene, 1, true);

            onCutsceneStart.Invoke();
            currentCutscene = request;

            // This subscription is made per cutscene and removed in OnCutsceneStop, so a director
            // that is reused later does not call back twice.
            currentCutscene.playableDirector.stopped += OnCutsceneStop;
            currentCutscene.playableDirector.Play();

            StartCoroutine(UpdateUI());
        }

        private void OnSkip(bool pressed)
        {
            skipPressed = pressed;

            if (pressed)
                skipAnimator.Play(FadeIn);
            else
            {
                // Releasing early throws away the progress, so a skip needs one unbroken hold.
                pressedTime = 0;
                skipIcon.fillAmount = 0;
                skipAnimator.Play(FadeOut);
            }
        }

        private IEnumerator UpdateUI()
        {
            if (currentCutscene.fadeIn == FadeType.Hard)
                overlayAnimator.Play(Show);
            else if (currentCutscene.fadeIn == FadeType.Soft)
                overlayAnimator.Play(FadeIn);

            if (currentCutscene.fadeOut == FadeType.Hard)
            {
                yield return new WaitForSeconds(currentCutscene.CutsceneDuration);
                overlayAnimator.Play(Hide);
            }
            else if (currentCutscene.fadeOut == FadeType.Soft)
            {
                float clipTime = overlayAnimator.GetClipDuration(FadeOut);
                // The fade starts early by its clip length so that it ends with the cutscene: a 10
                // s cutscene with a 1.5 s FadeOut clip starts fading at 8.5 s.
                yield return new WaitForSeconds(currentCutscene.CutsceneDuration - clipTime);
                overlayAnimator.Play(FadeOut);
            }
        }

        private void ResetValues()
        {
            skipPressed = false;
            pressedTime = 0;
            skipIcon.fillAmount = 0;
            gameObject.SetActive(true);
        }

        private void FixedUpdate()
        {
            if (skipPressed)
            {
                pressedTime += Time.fixedDeltaTime;
                // The fill runs from 0 to 1: with TimeToSkip 2 and a fixed step of 0.02 s, the
                // icon is half full after 50 steps and the skip fires after about 100.
                skipIcon.fillAmount = pressedTime / TimeToSkip;

                if (pressedTime >= TimeToSkip)
                    SkipCutscene();
            }
        }

        private void SkipCutscene()
        {
            onCutsceneSkip.Invoke();
            // Deactivating stops FixedUpdate, the pending UpdateUI coroutine and, through
            // OnDisable, the skip input.
            gameObject.SetActive(false);
            // Jumping to a tenth of a second before the end lets the director finish on its own,
            // so the usual stop path still runs.
            currentCutscene.playableDirector.time = currentCutscene.CutsceneDuration - 0.1;
        }

        private void OnCutsceneStop(PlayableDirector playableDirector)
        {
            currentCutscene.playableDirector.stopped -= OnCutsceneStop;
            // Cancels any fade still waiting in UpdateUI, so it can't fire after the overlay is
            // hidden.
            StopAllCoroutines();

            skipAnimator.Play(Hide);
            overlayAnimator.Play(Hide);
            gameObject.SetActive(false);

            AudioManager.SetGlobalParameter(GlobalFMODParameter.InCutscene, 0, true);

            PlayerReference.SetActivePlayerInput(true, this);
            onCutsceneEnd.Invoke();
        }
    }
}
