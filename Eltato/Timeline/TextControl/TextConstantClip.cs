/*
 * Timeline clip asset that creates a constant-text behaviour playable from its serialized
 * template, so the track mixer can read the clip's text.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.TextControl {
  public class TextConstantClip : PlayableAsset, ITimelineClipAsset {
    [SerializeField]
    TextConstantBehaviour template;

    /// <summary>
    /// Blending lets overlapping clips fade, which the mixer turns into input weights.
    /// </summary>
    public ClipCaps clipCaps {
      get { return ClipCaps.Blending; }
    }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) {
      return ScriptPlayable<TextConstantBehaviour>.Create(graph, template);
    }
  }
}
