/*
 * Defines a timeline clip that names a noise profile from the scene and passes it to its own
 * behaviour when the graph is built.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Shake
{
    public class NoiseControlClip : PlayableAsset, ITimelineClipAsset
    {
        [SerializeField]
        private ExposedReference<NoiseSettings> noiseSettings;

        /// <summary>
        /// Blending lets clips ease in and out, so their input weight, and with it the shake
        /// strength, ramps between 0 and 1.
        /// </summary>
        public ClipCaps clipCaps => ClipCaps.Blending;
        public ExposedReference<NoiseSettings> NoiseSettings => noiseSettings;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var playable = ScriptPlayable<NoiseControlBehaviour>.Create(graph);

            // The exposed reference is resolved through the graph's resolver, so the profile is
            // taken from scene data when the graph is built.
            playable.GetBehaviour().NoiseSettings = noiseSettings.Resolve(graph.GetResolver());

            return playable;
        }

        public string GetClipName(PlayableGraph graph)
        {
            return NoiseSettings.Resolve(graph.GetResolver()).name;
        }
    }
}
