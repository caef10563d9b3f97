/*
 * Timeline clip asset that wraps a serialized alpha behaviour and, when the graph is built,
 * creates its playable from that data.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Player {
  public class PlayerAlphaClip : PlayableAsset, ITimelineClipAsset {
    public PlayerAlphaBehaviour data;

    public ClipCaps clipCaps => ClipCaps.Blending;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) {
      return ScriptPlayable<PlayerAlphaBehaviour>.Create(graph, data);
    }
  }
}
