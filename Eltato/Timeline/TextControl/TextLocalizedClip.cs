/*
 * Timeline clip asset that creates a localized-text behaviour playable from its serialized
 * template, with blending so the mixer can fade overlapping clips.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.TextControl {
  public class TextLocalizedClip : PlayableAsset, ITimelineClipAsset {
    [SerializeField]
    TextLocalizedBehaviour template;

    public ClipCaps clipCaps {
      get { return ClipCaps.Blending; }
    }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) {
      return ScriptPlayable<TextLocalizedBehaviour>.Create(graph, template);
    }
  }
}
