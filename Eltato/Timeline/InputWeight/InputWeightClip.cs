using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.InputWeight
{
    /// <summary>
    /// Required clip asset.
    /// Creates a plain <see cref="Playable"/> without owner.
    /// </summary>
    public class InputWeightClip : PlayableAsset, ITimelineClipAsset
    {
        /// <summary>
        /// Blending lets clips overlap so their weights crossfade, which is what the mixer sums.
        /// </summary>
        public ClipCaps clipCaps => ClipCaps.Blending;


        /// <summary>
        /// Clip playable has no inputs; only the track mixer reads weights.
        /// </summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) =>
            Playable.Create(graph, 0);
    }
}
