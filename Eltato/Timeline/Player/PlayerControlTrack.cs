/*
 * Timeline track that accepts alpha and movement clips and builds a PlayerControlMixer with one
 * input per clip.
 */
using System.ComponentModel;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Player {
  [TrackClipType(typeof(PlayerAlphaClip))]
  [TrackClipType(typeof(PlayerMovementClip))]
  [TrackColor(0f, 0.5f, 1f)]
  [DisplayName("Eltato/Player/Control")]
  public class PlayerControlTrack : TrackAsset {
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) {
      var mixer = ScriptPlayable<PlayerControlMixer>.Create(graph, inputCount);
      // The mixer gets the clip list so its handlers can read each clip's timing by input index.
      mixer.GetBehaviour().Clips = GetClips().ToList();

      return mixer;
    }
  }
}
