/*
 * Timeline track that binds to a TextMeshPro text component, accepts constant and localized text
 * clips, and creates the mixer that blends them.
 */
using System.ComponentModel;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.TextControl {
  [DisplayName("Eltato/Text Control")]
  [TrackColor(0f, 0.5f, 0.6f)]
  [TrackBindingType(typeof(TMP_Text))]
  [TrackClipType(typeof(TextConstantClip))]
  [TrackClipType(typeof(TextLocalizedClip))]
  public class TextControlTrack : TrackAsset {
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) {
      return ScriptPlayable<TextControlMixer>.Create(graph, inputCount);
    }
  }
}
