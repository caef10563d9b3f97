/*
 * Declares a timeline track that is bound to a virtual camera, holds noise control clips and is
 * driven by a ShakeMixer. Before it builds the mixer, it labels each clip with the name of its
 * resolved noise profile. It then gives the mixer one input per clip.
 */
using System.ComponentModel;
using Cinemachine;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using PlayableExtensions = UnityEngine.Playables.PlayableExtensions;

namespace Eltato.Timeline.Shake
{
    [TrackColor(0.53f, 0f, 0.08f)]
    [TrackClipType(typeof(NoiseControlClip))]
    [TrackBindingType(typeof(CinemachineVirtualCamera))]
    [DisplayName("Eltato/Shake")]
    public class ShakeTrack : TrackAsset
    {
        public override UnityEngine.Playables.Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            foreach (var tl in GetClips())
            {
                var clip = tl.asset as NoiseControlClip;
                if (clip != null)
                {
                    tl.displayName = clip.GetClipName(graph);
                }
            }
            
            var mixer = ScriptPlayable<ShakeMixer>.Create(graph);

            // Timeline connects each clip's playable to one of these inputs, and the mixer reads
            // its weights from them.
            PlayableExtensions.SetInputCount(mixer, inputCount);
            
            return mixer;
        }
    }
}
