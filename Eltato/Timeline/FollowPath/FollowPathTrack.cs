/*
 * Timeline track that binds to a Transform and holds follow-path clips. It creates the mixer and
 * hands it the track's clips as a list.
 */
using System.Linq;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.FollowPath
{
    [TrackColor(0, .5f, .6f)]
    [TrackClipType(typeof(FollowPathClip))]
    [TrackBindingType(typeof(Transform))]
    [DisplayName("Eltato/Follow Path")]
    public class FollowPathTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            ScriptPlayable<FollowPathMixer> playable = ScriptPlayable<FollowPathMixer>.Create(graph, inputCount);
            // The mixer reads these clip start times while the playhead is between clips.
            playable.GetBehaviour().Clips = GetClips().ToList();
            return playable;
        }
    }
}
