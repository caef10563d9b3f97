/*
 * Timeline clip asset holding a movement target, which it resolves against the graph's resolver so
 * the target's position is fixed before the playable is created.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.Player {
  public class PlayerMovementClip : PlayableAsset, ITimelineClipAsset {
    [SerializeField]
    private PlayerMovementBehaviour data;

    public ClipCaps clipCaps => ClipCaps.None;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) {
      data.ResolveAll(graph.GetResolver());

      return ScriptPlayable<PlayerMovementBehaviour>.Create(graph, data);
    }
  }
}
