/*
 * Shows timeline dialogue in the editor without play mode. Initialize clones the first active
 * canvas whose name contains "dialogue", finds the cutscene panel under its DialogueManager, hides
 * that panel's CanvasGroup and picks the speaker and sentence texts. ShowCutsceneDialogue stores a
 * clip's text, time span and fade flags. Tick maps the time to a 0–1 position in that span and
 * fades the group or only the sentence during the first and last tenth. Dispose destroys the
 * clone.
 */
using System.Linq;
using Eltato.UI;
using TMPro;
using UnityEngine;

namespace Eltato.Timeline.Dialogue
{
    public class DialogueTrackPreview
    {
        private TMP_Text speakerCutscene;
        private TMP_Text sentenceCutscene;
        private Canvas tempDialogue;
        private CanvasGroup dialogueGroup;

        private float initialTime;
        private float finalTime;

        private bool fadeIn;
        private bool fadeOut;

        /// <summary>
        /// Fraction of the clip span at each end used for fading in and out.
        /// </summary>
        private const float FadeWeight = 0.1f;
        
        public void Initialize()
        {
            // Busca un canvas de dialogo en la escena
            var dialogueCanvas = Object
                .FindObjectsOfType<Canvas>()
                .FirstOrDefault(c => c.name.ToLower().Contains("dialogue"));
            if (dialogueCanvas == null) return;

            // Working on a copy keeps the scene's own canvas unchanged while previewing.
            tempDialogue = Object.Instantiate(dialogueCanvas);
            tempDialogue.name = "Dialogue Temp Canvas (Timeline)";

            // Only direct children of the manager are searched.
            var cutsceneParent = GetCutsceneParent(tempDialogue.GetComponentInChildren<DialogueManager>().transform);
            if (cutsceneParent == null) return;

            InitializeDialogueGroup(cutsceneParent);
            InitializeTexts(cutsceneParent);
        }

        public void Dispose()
        {
            // DestroyImmediate is used because Destroy is not allowed outside play mode.
            if (tempDialogue != null) Object.DestroyImmediate(tempDialogue.gameObject);
        }

        public void ShowCutsceneDialogue(CutsceneDialogue dialogue, float start, float end)
        {
            speakerCutscene.text = dialogue.name;
            sentenceCutscene.text = dialogue.sentence;
            initialTime = start;
            finalTime = end;
            fadeIn = dialogue.fadeInName;
            fadeOut = dialogue.fadeOutName;
        }

        public void Tick(float currentTime, float weight)
        {
            // InverseLerp clamps to 0–1. With start 2 and end 7, time 2.25 gives 0.05 and a
            // fade-in; time 6.75 gives 0.95 and a fade-out. Equal start and end give 0, which
            // takes the fade-in branch.
            var t = Mathf.InverseLerp(initialTime, finalTime, currentTime);

            if (t <= FadeWeight)
            {
                FadeIn(weight, t);
            }
            else if (t > (1 - FadeWeight))
            {
                FadeOut(weight, t);
            }
            else
            {
                ResetFade(weight);
            }
        }
        
        private static Transform GetCutsceneParent(Transform managerParent)
        {
            Transform cutsceneParent = null;
            // Matching is case-sensitive; if several children match, the last one wins.
            for (int i = 0; i < managerParent.childCount; i++)
            {
                var child = managerParent.GetChild(i);
                if (child.name.Contains("Cutscene"))
                {
                    cutsceneParent = child;
                }
            }

            return cutsceneParent;
        }
        
        private void InitializeDialogueGroup(Transform cutsceneParent)
        {
            dialogueGroup = cutsceneParent.GetComponent<CanvasGroup>();
            // Starts invisible; Tick raises the alpha once a clip is active.
            dialogueGroup.alpha = 0f;
            dialogueGroup.gameObject.SetActive(true);
        }

        private void InitializeTexts(Component cutsceneParent)
        {
            var texts = cutsceneParent.GetComponentsInChildren<TMP_Text>();
            foreach (var t in texts)
            {
                // Case-insensitive match; a name containing both words counts as the speaker.
                var name = t.name.ToLower();
                if (name.Contains("speaker"))
                {
                    speakerCutscene = t;
                }
                else if (name.Contains("sentence"))
                {
                    sentenceCutscene = t;
                }
            }
        }

        #region Fade Functions
        private void ResetFade(float weight)
        {
            dialogueGroup.alpha = weight;
            sentenceCutscene.alpha = weight;
        }

        private void FadeOut(float weight, float t)
        {
            // With t at 0.95, lt is 0.5 and the alpha is half the weight.
            float lt = Mathf.InverseLerp(1 - FadeWeight, 1f, t);
            float fadeValue = Mathf.Lerp(1f, 0f, lt) * weight;

            // When fadeOut is false only the sentence text fades, leaving the speaker shown.
            if (fadeOut)
            {
                dialogueGroup.alpha = fadeValue;
            }
            else
            {
                sentenceCutscene.alpha = fadeValue;
            }
        }

        private void FadeIn(float weight, float t)
        {
            float lt = Mathf.InverseLerp(0f, FadeWeight, t);
            float fadeValue = Mathf.Lerp(0f, 1f, lt) * weight;

            if (fadeIn)
            {
                dialogueGroup.alpha = fadeValue;
            }
            else
            {
                // The group is set to the full weight so the speaker stays visible while only the
                // sentence fades in.
                dialogueGroup.alpha = weight;
                sentenceCutscene.alpha = fadeValue;
            }
        }
        #endregion Fade Functions
    }
}
