using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using Eltato.Audio;
using Eltato.Data;
using Eltato.UI;
using Eltato.Inputs;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;

namespace Eltato.UI
{
    /// <summary>
    /// Dialogue box and cutscene caption controller. The same GameObject hosts both, and its active
    /// state gates whether sentences can be typed.
    /// </summary>
    public class DialogueManager : Singleton<DialogueManager>
    {
        #region Public Properties

        /// <summary>
        /// Events start with an empty handler, so they can be invoked without a null check.
        /// </summary>
        public static event Action OnDialogueStart = () => { };
        public static event Action OnDialogueOpen = () => { };
        public static event Action OnDialogueClosed = () => { };
        public static event Action OnSentenceEnd = () => { };

        #endregion

        private UISettings gameSettings => GameSettings.UI;

        #region Variable Assignments

        [Header("Dialogue Manager")]
        [SerializeField] private Animator animator = null;
        [SerializeField] private TextMeshProUGUI speakerBox = null;
        [SerializeField] private TextMeshProUGUI sentenceBox = null;
        [SerializeField] private TextMeshProUGUI speakerCutscene = null;
        [SerializeField] private TextMeshProUGUI sentenceCutscene = null;

        [Header(" - Sounds")]
        [SerializeField] private SoundReference inputPressedSound = null;
        [SerializeField] private SoundReference typingSound = null;

        [Header(" - Events")]
        [SerializeField] private GameEvent onCutsceneSkip = null;

        private Coroutine sentenceCoroutine = null;

        private const string Box_FadeIn = "Box_FadeIn";
        private const string Box_FadeOut = "Box_FadeOut";
        private const string CutsceneAll_FadeIn = "CutsceneAll_FadeIn";
        private const string CutsceneAll_FadeOut = "CutsceneAll_FadeOut";
        private const string CutsceneSentence_FadeIn = "CutsceneSentence_FadeIn";
        private const string CutsceneSentence_FadeOut = "CutsceneSentence_FadeOut";

        #endregion

        #region Unity Methods

        private bool inputPressed = false;

        private UIInputs uiInputs;

        protected override void Awake()
        {
            base.Awake();
            // Inputs are created inactive here and only switched on while this object is enabled.
            uiInputs = new UIInputs(false);
            uiInputs.OnSubmitPressed += OnInputPressed;
        }

        private void OnEnable()
        {
            uiInputs.SetActive(true);
        }

        private void OnDisable()
        {
            uiInputs.SetActive(false);
        }

        private void OnInputPressed()
        {
            inputPressed = true;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Opens the dialogue box, clears the initial text
        /// then plays the Open animation and calls the opened action.
        /// </summary>
        public void OpenDialogueBox()
        {
            // Clear the box text
            speakerBox.text = string.Empty;
            sentenceBox.text = string.Empty;

            // Invoke the start event.
            OnDialogueStart();

            // Activate the box
            gameObject.SetActive(true);

            // Play the open animation
            StartCoroutine(PlayAndInvoke(Box_FadeIn, OnDialogueOpen));
        }

        /// <summary>
        /// Receives a string and types it on the dialogue box.
        /// </summary>
        /// <param name="localizedSpeaker">localized speaker text</param>
        /// <param name="localizedSentence">localized sentece text.</param>
        public void NextSentence(LocalizedString localizedSpeaker, LocalizedString localizedSentence)
        {
            NextSentence(localizedSpeaker.ToString(), localizedSentence.ToString());
        }

        /// <summary>
        /// Receives a string and types it on the dialogue box.
        /// </summary>
        /// <param name="speaker">Speaker text</param>
        /// <param name="sentence">Sentece text.</param>
        public void NextSentence(string speaker, string sentence)
        {
            // Typing needs the object active because it runs as a coroutine on it, so call
            // OpenDialogueBox first.
            if (!gameObject.activeSelf)
            {
                Debug.LogError("Please activate the dialogue box");
                return;
            }

            speakerBox.text = speaker;
            sentenceBox.text = string.Empty;

            // Only one sentence types at a time; a new sentence cancels the one still in progress.
            if (sentenceCoroutine != null)
            {
                StopCoroutine(sentenceCoroutine);
            }
            sentenceCoroutine = StartCoroutine(DisplaySentence(sentence));
        }

        /// <summary>
        /// Plays the Close animation and calls the finish callback.
        /// </summary>
        public void CloseDialogueBox()
        {
            // Play the close animation
            StartCoroutine(PlayAndInvoke(Box_FadeOut, OnDialogueFinished));
        }

        private void OnDialogueFinished()
        {
            // Deactivate the box
            gameObject.SetActive(false);

            // Call the callback
            OnDialogueClosed();
        }

        /// <summary>
        /// Coroutine that plays animator's clip and invokes the receive animation end action.
        /// </summary>
        /// <param name="clipName"> the animation clip name to play</param>
        /// <param name="onAnimationEnd">the callback to be called after the clip ends.</param>
        /// <returns></returns>
        private IEnumerator PlayAndInvoke(string clipName, Action onAnimationEnd)
        {
            animator.Play(clipName);

            // The wait uses the duration of the requested clip, not the state info of this frame.
            yield return new WaitForSeconds(animator.GetClipDuration(clipName));

            onAnimationEnd();
        }

        private IEnumerator DisplaySentence(string text)
        {
            // Clearing the flag stops a press made before this sentence from skipping it.
            inputPressed = false;
            var sentence = string.Empty;
            text ??= string.Empty;
            foreach (var letter in text)
            {
                // A submit press while typing shows the whole sentence at once. The flag is then
                // cleared, so a second press is needed to advance.
                if (inputPressed)
                {
                    sentenceBox.text = text;
                    inputPressed = false;
                    break;
                }

                sentence += letter.ToString();
                sentenceBox.text = sentence;

                typingSound.PlaySound();

                var delay = GetCharacterDelay(letter);

                yield return new WaitForSeconds(delay);
            }

            // After the text is complete, the coroutine waits for a press before ending the
            // sentence.
            while (!inputPressed)
            {
                yield return new WaitUntil(() => inputPressed);
            }

            inputPressedSound.PlaySound(transform.position);
            OnSentenceEnd();
        }

        /// <summary>
        /// Punctuation gets its own pause. '.', '!' and '?' use the sentence delay, ',' uses the
        /// comma delay, and every other character, including spaces, uses the character delay.
        /// </summary>
        private float GetCharacterDelay(char c)
        {
            if (c == '.' || c == '!' || c == '?')
            {
                return gameSettings.SentenceDelay;
            }
            else if (c == ',')
            {
                return gameSettings.CommaDelay;
            }

            return gameSettings.CharacterDelay;
        }

        #endregion

        #region Cutscenes

        public void StartCutsceneDialogue()
        {
            // Clear the text
            speakerCutscene.text = string.Empty;
            sentenceCutscene.text = string.Empty;

            // Subscribe to cutscene end
            onCutsceneSkip += EndCutsceneDialogue;

            // Set object active
            gameObject.SetActive(true);
        }

        public void EndCutsceneDialogue()
        {
            // Unsubscribe to cutscene end
            onCutsceneSkip -= EndCutsceneDialogue;

            // Set object inactive
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows a dialogue in the middle of a sentece.
        /// </summary>
        /// <param name="dialogue">dialogue data to show</param>
        public void ShowCutsceneDialogue(CutsceneDialogue dialogue)
        {
            StartCoroutine(DisplayCutsceneDialogue(dialogue));
        }

        public IEnumerator DisplayCutsceneDialogue(CutsceneDialogue dialogue)
        {
            // Select the clip name
            var clipName = dialogue.fadeInName ? CutsceneAll_FadeIn : CutsceneSentence_FadeIn;
            var fadeOutClip = dialogue.fadeOutName ? CutsceneAll_FadeOut : CutsceneSentence_FadeOut;

            // Gets the clip duration
            var fadeInDuration = animator.GetClipDuration(clipName);
            var fadeOutDuration = animator.GetClipDuration(fadeOutClip);

            // Sets the title and text
            speakerCutscene.text = dialogue.name;
            sentenceCutscene.text = dialogue.sentence;

            // Plays the clip
            animator.Play(clipName);

            // Waits
            var waitingDuration = dialogue.duration - (fadeInDuration + fadeOutDuration);
            yield return new WaitForSeconds(waitingDuration);

            // Closes the dialogue box
            animator.Play(fadeOutClip);
        }
        #endregion
    }
}
