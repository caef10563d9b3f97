/*
 * Timeline clip asset that resolves its serialized behaviour's path against the graph's resolver.
 * It then builds the script playable that the track's mixer reads.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.FollowPath
{
    public class FollowPathClip : PlayableAsset, ITimelineClipAsset
    {
        [SerializeField]
        FollowPathBehaviour data;

        /// <summary>
        /// No clip capabilities are advertised, so the editor offers no blending, looping or speed
        /// changes for these clips.
        /// </summary>
        public ClipCaps clipCaps => ClipCaps.None;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            data.ResolveAll(graph.GetResolver());
            return ScriptPlayable<FollowPathBehaviour>.Create(graph, data);
        }
    }
}
