/*
 * Timeline clip asset whose serialized DialogueBehaviour is the template for its playable, and on
 * which SetupTime records the clip's timeline start and end.
 */
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Dialogue
{
    public class DialogueClip : PlayableAsset, ITimelineClipAsset
    {
        public DialogueBehaviour data;

        /// <summary>
        /// None means the editor offers no blending, looping, speed or extrapolation for these
        /// clips.
        /// </summary>
        public ClipCaps clipCaps => ClipCaps.None;

        public override Playable CreatePlayable(PlayableGraph graph, UnityEngine.GameObject owner)
        {
            return ScriptPlayable<DialogueBehaviour>.Create(graph, data);
        }

        public void SetupTime(double start, double end)
        {
            data.start = start;
            data.end = end;
        }
    }
}
