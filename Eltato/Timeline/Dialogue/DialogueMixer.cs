/*
 * Drives the dialogue UI from a timeline track. In play mode, graph start and stop enter and leave
 * cutscene dialogue on the DialogueManager singleton; in edit mode they create and dispose a
 * DialogueTrackPreview instead. Each frame, a clip input is shown once when it gains weight and
 * differs from the remembered clip. ShowSentence copies the behaviour's text and fade flags into a
 * CutsceneDialogue for either target. In edit mode the preview's fade is then ticked with the
 * playable time.
 */
using Eltato.Shared;
using Eltato.UI;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.Dialogue
{
    public class DialogueMixer : PlayableBehaviour
    {
        /// <summary>
        /// Index of the input last shown; -1 means none yet, and it also keeps the preview tick
        /// from running.
        /// </summary>
        private int currentClip = -1;

        private DialogueTrackPreview editorPreview;

        public override void OnGraphStart(Playable playable)
        {
            #region Editor
            // Outside play mode there is no live DialogueManager, so a temporary preview canvas is
            // used instead.
            if (!Application.isPlaying)
            {
                editorPreview = new DialogueTrackPreview();
                editorPreview.Initialize();
                return;
            }
            #endregion EndEditor

            var dialogueManager = Singleton<DialogueManager>.Instance;
            dialogueManager.StartCutsceneDialogue();
        }

        public override void OnGraphStop(Playable playable)
        {
            // Reset so that replaying the graph shows the first clip again instead of treating it
            // as already shown.
            currentClip = -1;

            #region Editor
            if (!Application.isPlaying)
            {
                editorPreview.Dispose();
                return;
            }
            #endregion EndEditor

            var dialogueManager = Singleton<DialogueManager>.Instance;
            dialogueManager.EndCutsceneDialogue();
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            int inputs = playable.GetInputCount();

            // Verifica cuál clip debe activarse
            for (int i = 0; i < inputs; i++)
            {
                float inputWeight = playable.GetInputWeight(i);
                // A zero weight means the playhead is outside that clip; skipping the current
                // index keeps a clip from being re-sent every frame.
                if (inputWeight <= 0f || currentClip == i) continue;

                currentClip = i;
                ShowSentence(playable, i);
            }

            #region Editor
            // Actualizar el fade durante la previsualización en el editor
            if (Application.isPlaying || currentClip >= inputs || currentClip < 0)
                return;
            // Passing the current clip's weight scales the fade, so the preview goes fully
            // transparent once the clip's weight drops to zero.
            editorPreview.Tick((float)playable.GetTime(), playable.GetInputWeight(currentClip));
            #endregion EndEditor
        }

        private void ShowSentence(Playable playable, int index)
        {
            var inputPlayable = (ScriptPlayable<DialogueBehaviour>)playable.GetInput(index);
            // The input's duration becomes the dialogue's display time.
            var duration = inputPlayable.GetDuration();

            var input = inputPlayable.GetBehaviour();

            var dialogue = new CutsceneDialogue()
            {
                name = input.Name,
                sentence = input.Sentence,
                duration = (float)duration,
                fadeInName = input.FadeInName,
                fadeOutName = input.FadeOutName
            };

            #region Editor
            if (!Application.isPlaying)
            {
                editorPreview.ShowCutsceneDialogue(dialogue, (float)input.start, (float)input.end);
                return;
            }
            #endregion EndEditor

            var dialogueManager = Singleton<DialogueManager>.Instance;
            dialogueManager.ShowCutsceneDialogue(dialogue);
        }
    }
}
