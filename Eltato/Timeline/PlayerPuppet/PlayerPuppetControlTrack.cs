/*
 * Defines the Timeline track that binds to a PlayerPuppet and holds its animation clips. Building
 * the mixer also relabels each clip with the animation it plays, and the mixer it returns hides
 * the real player while the graph runs.
 */
using System.ComponentModel;
using Eltato.Player;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.PlayerPuppet
{
    [DisplayName("Eltato/Player/Puppet")]
    [TrackColor(0f, 0.5f, 1.0f)]
    [TrackClipType(typeof(PlayerPuppetPlayAnimationClip))]
    [TrackBindingType(typeof(Eltato.Player.PlayerPuppet))]
    public class PlayerPuppetControlTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            // Change names of clips
            foreach (TimelineClip clip in GetClips())
            {
                if (clip.asset is PlayerPuppetPlayAnimationClip animationClip)
                {
                    // Renaming runs each time the graph is built, so labels follow edits to
                    // animationName, for example "Play: Jump".
                    clip.displayName = $"Play: {animationClip.animationName}"; 
                }
            }
            
            // The mixer keeps no per-clip data; the clip behaviours drive the animators.
            return ScriptPlayable<PlayerPuppetControlMixer>.Create(graph,  inputCount);
        }
    }
}
