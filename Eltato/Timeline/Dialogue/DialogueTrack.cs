/*
 * Timeline track that accepts DialogueClip assets and builds a DialogueMixer with one input per
 * clip. While building the mixer it labels each clip in the editor from its speaker name and
 * shortened sentence. It also copies each clip's timeline start and end into its behaviour data,
 * which the editor preview later uses to time fades.
 */
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Dialogue
{
    [TrackColor(0f, 0.5f, 0.6f)]
    [TrackClipType(typeof(DialogueClip))]
    [DisplayName("Eltato/Dialogue")]
    public class DialogueTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            var mixer = ScriptPlayable<DialogueMixer>.Create(graph, inputCount);
            var clips = GetClips();

            foreach (var timelineClip in clips)
            {
                var dialogueClip = timelineClip.asset as DialogueClip;
                if (dialogueClip != null)
                {
                    var data = dialogueClip.data;
                    // Clips with neither a name nor a sentence keep a generic label; one with only
                    // a sentence is labelled ": " followed by that sentence.
                    if (string.IsNullOrEmpty(data.Name) && string.IsNullOrEmpty(data.Sentence))
                    {
                        timelineClip.displayName = "DialogueClip";
                    }
                    else
                    {
                        // Reduce la cantidad de caracteres mostrados en el editor de Timeline
                        var shortSentence = ShortSentence(data.Sentence, 30);
                        timelineClip.displayName = data.Name + ": " + shortSentence;
                    }

                    // Runs each time the mixer is rebuilt, so moving or trimming a clip refreshes
                    // the stored times.
                    dialogueClip.SetupTime(timelineClip.start, timelineClip.end);
                }
            }

            return mixer;
        }

        /// <summary>
        /// Keeps one character past the limit before adding the ellipsis: with 30, a 40-character
        /// sentence becomes 31 characters plus "...". Sentences of 30 characters or fewer are
        /// returned unchanged.
        /// </summary>
        private string ShortSentence(string sentence, int maxCharacters)
        {
            var resSentence = string.Empty;
            int counter = 0;

            // An empty sentence skips the loop and yields an empty string.
            foreach (var c in sentence)
            {
                resSentence += c;
                counter++;

                if (counter <= maxCharacters) continue;

                resSentence += "...";
                break;
            }
            return resSentence;
        }
    }
}
