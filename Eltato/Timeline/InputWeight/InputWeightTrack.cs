using System.ComponentModel;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.InputWeight
{
    /// <summary>
    /// Enables the dynamic tracking of input weights value at runtime.
    /// </summary>
    [DisplayName("Eltato/Input Weight")]
    [TrackColor(1f, 0.64f, 0.33f)]
    [TrackBindingType(typeof(FloatVariable))]
    [TrackClipType(typeof(InputWeightClip))]
    public class InputWeightTrack : TrackAsset
    {
        /// <summary>
        /// The mixer takes one input per clip, so GetInputWeight over its inputs reports each
        /// clip's current blend weight.
        /// </summary>
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) =>
            ScriptPlayable<InputWeightBehaviour>.Create(graph, inputCount);
    }
}
